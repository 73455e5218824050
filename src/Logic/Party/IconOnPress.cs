using UnityEngine;
using UnityEngine.EventSystems;

namespace Logic.Party
{
    /// <summary>
    /// 长按衣服图标显示信息
    /// Sits on the frame of an IconView: held for pressTime it shows the cloth's info through
    /// ClothTag, let go it hides it again.
    /// </summary>
    public class IconOnPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        private const float pressTime = 0.5f;
        private bool isShow;

        public void OnPointerDown(PointerEventData eventData)
        {
            Invoke("IconOnPressShow", pressTime);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            CancelInvoke("IconOnPressShow");
            if (isShow)
            {
                isShow = false;
                ClothTag.instant.IconOnPressClick();
            }
        }

        private void IconOnPressShow()
        {
            // IconView.id is the cloth id; GetPosX gives the icon's y.
            IconView mView = transform.parent.GetComponent<IconView>();
            isShow = true;
            ClothTag.instant.IconOnPressClick(mView.id, mView.GetPosX());
        }
    }
}
