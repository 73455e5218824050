using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Framework
{
    /// <summary>
    /// 居中子项: added to a ScrollRect; when a drag ends, the child of the scroll content (the
    /// object with the GridLayoutGroup) nearest the centre of the view is moved to the centre
    /// along the scroll direction and handed to onCenter.
    /// </summary>
    public class CenterOnChild : MonoBehaviour, IEndDragHandler
    {
        public event Action<GameObject> onCenter;

        private ScrollRect scrollRect;
        private Transform content;

        void Awake()
        {
            scrollRect = GetComponent<ScrollRect>();
            content = GetComponentInChildren<GridLayoutGroup>().transform;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            int count = content.childCount;
            if (count == 0)
            {
                return;
            }
            Vector3 center = transform.position;
            Transform centerChild = content.GetChild(0);
            float distance = float.MaxValue;
            for (int i = 0; i < count; i++)
            {
                Transform child = content.GetChild(i);
                float d = Vector3.Distance(child.position, center);
                if (d < distance)
                {
                    distance = d;
                    centerChild = child;
                }
            }
            Vector3 offset = center - centerChild.position;
            if (scrollRect.vertical)
            {
                offset.x = 0;
            }
            else
            {
                offset.y = 0;
            }
            offset.z = 0;
            content.position += offset;
            if (onCenter != null)
            {
                onCenter(centerChild.gameObject);
            }
        }
    }
}
