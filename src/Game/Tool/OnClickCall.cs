/*
 * Extension methods that let a Button add or remove a click listener directly, wrapping its
 * onClick event.
 */
using UnityEngine.UI;
using UnityEngine.Events;

namespace Game.Tool
{
    public static class OnClickCall
    {
        /// <summary>
        /// 删除按钮上的点击事件执行的回掉函数
        /// </summary>
        /// <param name="bRemove">按钮</param>
        /// <param name="call">回调函数名</param>
        public static void RemoveOnClick(this Button bRemove, UnityEngine.Events.UnityAction call)
        {
            // Removal matches by delegate, so pass the same method delegate that was added; a
            // separately written lambda will not match.
            bRemove.onClick.RemoveListener(call);
        }

        /// <summary>
        /// 给按钮绑定点击事件,并执行回调方法
        /// </summary>
        /// <param name="bAdd">按钮</param>
        /// <param name="call">回调方法</param>
        public static void AddOnClick(this Button bAdd, UnityEngine.Events.UnityAction call)
        {
             bAdd.onClick.AddListener(call);
           
        }
    }
}
