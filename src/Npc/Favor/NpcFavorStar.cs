/*
 * Toggles one favor star's own GameObject, and OnDisableTrue also switches on its effect object.
 */
using UnityEngine;

namespace Npc.Favor
{
    public class NpcFavorStar : MonoBehaviour
    {
        private GameObject star;

        [SerializeField] private GameObject e_effect_star;

        public void OnDisableTrue()
        {
            OnDisableReset(true);
            e_effect_star.SetActive(true);
        }
        public void OnDisableReset(bool is_true)
        {
            // The star is cached on first use, so either method works even before any other setup.
            if (star == null)
            {
                star = this.gameObject;
            }
            star.SetActive(is_true);
        }
    }
}
