/// <summary>
/// 对话树逻辑: walks one dialogue tree for PartyTaskDialog, line by line.
/// </summary>

namespace TaskDialog {
    public class DialogLogic : Singleton<DialogLogic> {
        /// <summary>
        /// 当前对话树
        /// </summary>
        private DialogTreeModle tree_current;

        /// <summary>
        /// 对话树的第一句, null for an unknown tree
        /// </summary>
        public Trees Dialog_Logic_Tree_First (string trees_id) {
            tree_current = ModleJson<DialogTreeModle>.InitParty ().GetItemObject (trees_id);
            if (tree_current == null || tree_current.First_id == null) {
                return null;
            }
            return tree_current.trees_Dic [tree_current.First_id];
        }

        /// <summary>
        /// 跳转的下一句: a line of the current tree, else the first line of the tree of that id;
        /// "-1" ends the dialogue (null)
        /// </summary>
        public Trees Dialog_Logic_Tree_Option (string id) {
            Trees tree = null;
            if (string.IsNullOrEmpty (id) || id == "-1") {
                return null;
            }
            if (tree_current != null && tree_current.trees_Dic.TryGetValue (id, out tree)) {
                return tree;
            }
            return Dialog_Logic_Tree_First (id);
        }
    }
}
