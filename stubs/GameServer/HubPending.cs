// TEMPORARY, part of the game server stand-in (not the real server): until the tasks branch lands, the
// two task lists the hub asks for on entering (its tutorial opens the menu buttons from the accepted
// list): this branch holds no tasks, so both are empty. Dropped when the tasks' commands are merged in.
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Commands
    {
        public JsonNode get_can_accept_task(Request r)
        {
            _ = r.Player;
            return new JsonObject { ["task_item"] = new JsonObject { ["story_task_list"] = new JsonArray(), ["friendship_npc_id"] = new JsonArray() } };
        }

        public JsonNode get_accepted_task_list(Request r)
        {
            _ = r.Player;
            return new JsonObject { ["task_list"] = new JsonObject() };
        }
    }
}
