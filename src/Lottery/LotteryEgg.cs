/*
 * Runs an egg-opening reveal once the button on child 5 is clicked. The click hides the prompt and
 * starts a coroutine that spawns particle effects from Resources on a fixed schedule, swaps the
 * closed egg for the open one, starts its animator, then hides three effects and raises the
 * egg-opened event. Spawned effects are kept in a four-slot array that OnDestroy destroys. A close
 * event for the ten-draw reveal answers by requesting destruction of "LotteryAnim".
 */
using Game.Tool;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Lottery
{
    public class LotteryEgg : MonoBehaviour
    {
        /// <summary>
        /// Found by child index in Awake, so the prefab's child order must stay as it is.
        /// </summary>
        private GameObject openFont, closeEgg, openEgg;
        private Button openDown;
        /// <summary>
        /// Slots: 0 holds effect 01, 1 holds 05, 2 holds the 03 burst, 3 holds 04.
        /// </summary>
        private GameObject[] game;
        public static Vector3 effectPos = new Vector3(0, -1.00f, 100f);

        private void Awake()
        {
            game = new GameObject[4];
            openEgg = transform.GetChild(1).gameObject;
            openFont = transform.GetChild(2).gameObject;
            closeEgg = transform.GetChild(3).gameObject;
            openEgg.SetActive(false);
            openDown = transform.GetChild(5).GetComponent<Button>();
            openDown.onClick.AddListener(OnClickEggInput);
            // Removed in OnDestroy, so the handler never outlives this object.
            Singleton<EventDispatch>.Instance.AddEvent<bool>(HandlerID.Han_LoTenClose, WaitTenShowEnd);
        }

        //開帘幕
        private void Start()
        {
            // Any exception is swallowed, such as when there is no parent or it has no
            // MoveMainMenu.
            try
            {
                transform.parent.GetComponent<MoveMainMenu>().MovePosition(true);
            }
            catch
            {
               
            }
        }

        private void OnDestroy()
        {
            Destroy(game[0]);
            Destroy(game[1]);
            Destroy(game[2]);
            Destroy(game[3]);
            Singleton<EventDispatch>.Instance.RemoveEvent<bool>(HandlerID.Han_LoTenClose, WaitTenShowEnd);
            try
            {
                transform.parent.GetComponent<MoveMainMenu>().MovePosition(false);
            }
            catch
            {
                
            }

        }
     
        private void OnClickEggInput()
        {
            PlaySounds.Instance.PlayBtnSounds(11);
            openFont.SetActive(false);
            StartCoroutine(IEgg());
            // Removing the listener and hiding the button make the sequence run once only.
            openDown.onClick.RemoveListener(OnClickEggInput);
            openDown.gameObject.SetActive(false);
          
        }

        private IEnumerator IEgg()
        {
            float timer = Time.time;
           
            game[0] = PlayEft("Effect/Eft_Par/UI/Eft_UI_ChouJiang_01", effectPos);
            // The waits add up to 3 + 0.5 + 2 + 1 + 0.5 = 7 seconds from click to the egg-opened
            // event.
            yield return new WaitForSeconds(3f);
            OpenEgg();
            yield return new WaitForSeconds(0.5f);
            PlayAnim();
            Debug.Log(Time.time);
            yield return new WaitForSeconds(2f);
            PlayChildEft();
            yield return new WaitForSeconds(1);
            game[1] = PlayEft("Effect/Eft_Par/UI/Eft_UI_ChouJiang_05", effectPos);
            yield return new WaitForSeconds(0.5f);
            WaitForAnimEggEnd();
           
        }

        private GameObject PlayEft(string path, Vector3 vec)
        {
            GameObject game = Resources.Load(path) as GameObject;
            game = Instantiate(game);
            // Instances have no parent, so the local position is the world position.
            game.transform.localPosition = vec;
            return game;  
        }

        private void OpenEgg()
        {
            game[2] = PlayEft("Effect/Eft_Par/UI/Eft_UI_ChouJiang_03", effectPos);
            closeEgg.SetActive(false);
            openEgg.SetActive(true);
        }

        private void PlayAnim()
        {
            openEgg.GetComponentInChildren<Animator>().enabled = true;
        }

        private void PlayChildEft()
        {
            game[3] = PlayEft("Effect/Eft_Par/UI/Eft_UI_ChouJiang_04", effectPos);
        }

        private void WaitForAnimEggEnd()
        {
            // Slot 2, the burst spawned in OpenEgg, stays active here.
            game[0].SetActive(false);
            game[1].SetActive(false);
            game[3].SetActive(false);
            Singleton<EventDispatch>.Instance.TriggerEvent(HandlerID.Han_LotEggOpen, true);
        }

        private void WaitTenShowEnd(bool isActive)
        {
            Singleton<EventDispatch>.Instance.TriggerEvent("InitDestroy", "LotteryAnim");
        }

        //播放開蛋特效
        private void OpenEggEftPlay(int type)
        {
            if (type == 10)
            {
              
                gameObject.SetActive(true);
               
            }
        }
    }
}
