/*
 * Awake opens the forum widget only the first time it runs at player level 12 or above; the static
 * flag then blocks every later Awake.
 */
using UnityEngine;

namespace Forum
{
    public class ForumShow : MonoBehaviour
    {
        public static bool _ForumFirst = false;

        void Awake()
        {
            if (!_ForumFirst && UserPlayer.Instance.Level >= 12)
            {
                Load_Forum();
                _ForumFirst = true;
            }
        }

        public void Load_Forum()
        {
            SDKBridge.OpenForumWidget();
        }
    }
}
