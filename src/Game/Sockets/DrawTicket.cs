/*
 * Serializable data holder carrying a single ticket ID, assigned after calling Set.
 */
namespace Game.Sockets
{
    [System.Serializable]
    public class DrawTicket : SerializeMode
    {
        //券ID
        public int ticket_id;

        public DrawTicket(int id)
        {
            Set();

            this.ticket_id = id;
        }
    }
}
