/*
 * Shows the result of a multi-item draw as up to ten icons laid out in four rows on tenShowCloth.
 * Icon views are created on first need and then pooled in listClothes, so later draws only refresh
 * them. Ids found by IconRead appear as clothing with rarity and frame; any other id is shown as a
 * materia. The exit button moves the panel back under its original parent, hides it, and fires two
 * events; the second carries the value 12 that OnceLotteryEgg waits for before destroying itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using Game.Tool;
using Game.ModleMate;
using Game.Sockets;

using Logic.Party;

namespace Lottery{
	/// <summary>
	/// 10钻石抽一次
	/// </summary>
	public class LottreyTenDiamond : MonoBehaviour
	{
		/// <summary>
		/// 退出界面按钮
		/// </summary>
		private Button tenExit;
		/// <summary>
		/// 衣服显着栏
		/// </summary>
		public Image tenShowCloth;
		/// <summary>
		/// 存储衣服
		/// </summary>
		private List<IconView> listClothes;
		/// <summary>
		/// Parent captured in Awake; the exit handler moves the panel back under it.
		/// </summary>
		private Transform trans;

		/// <summary>
		/// 带出界面按钮
		/// </summary>
		/// <value>带出界面按钮</value>
		public Button BtnExit{get{return tenExit;}}

		/// <summary>
		/// 类初始化
		/// </summary>
		void Awake()
		{
			listClothes = new List<IconView>();
			tenExit = gameObject.GetComponentInChildren<Button> ();
			tenShowCloth = transform.GetChild (1).GetComponent<Image> ();
			trans = transform.parent;

			tenExit.onClick.AddListener (delegate {
				transform.SetParent(trans);
				gameObject.SetActive (false);
				Singleton<EventDispatch>.Instance.TriggerEvent<bool>(HandlerID.Han_LoTenClose,false);
				Singleton<EventDispatch>.Instance.TriggerEvent<int>(HandlerID.Hand_OpenClose,12);
			});
		}

		/// <summary>
		/// 类销毁
		/// </summary>
		void OnDestroy()
		{
			tenExit.onClick.RemoveAllListeners ();
		}

		/// <summary>
		/// 展示衣服
		/// </summary>
		/// <param name="listCloth">衣服ID,最高为10个</param>
		public void ShowClothTen(List<int> listCloth)
		{
			// All pooled icons are hidden first, so a shorter result than last time leaves no
			// stale icons.
			int count = listClothes.Count;
			for (int i = 0; i < count; i++) {
				listClothes [i].gameObject.SetActive (false);
			}

			// A null or empty list hides the whole panel and starts no coroutine.
			if (listCloth == null || listCloth.Count == 0) {
				gameObject.SetActive (false);
				return;
			}

			StartCoroutine (IShowCloth(listCloth));
		}

		/// <summary>
		/// 协程处理衣服展示
		/// </summary>
		/// <param name="listCloth">衣服ID</param>
		IEnumerator IShowCloth(List<int> listCloth)
		{
			int length = listCloth.Count;
			int count = listClothes.Count;

			yield return HttpLoop.waitFDS;

			for (int i = 0; i < length; i++) {
				// An icon is created only when the index passes the pool size taken at the start.
				if (i >= count) {
					int rowed = 0;
					if (i > 7) {
						rowed = 3;
					} else if (i > 4) {
						rowed = 2;
					} else if (i > 1) {
						rowed = 1;
					}
					// Rows hold 2, 3, 3, 2 icons. Rows 0 and 3 start at x 228, rows 1 and 2 at x
					// 58. Each column adds 347 and each row lowers y by 310. For example, i = 3
					// gives row 1 and column 3−2 = 1, so x = 58 + 347 = 405 and y = 1250 − 310 =
					// 940. For i = 9 it is row 3 and column 1, giving (575, 320).
					int startx = (i < 2 || i > 7) ? 228 : 58;
					UnityEngine.Debug.Log("tenShowCloth.transform "+ tenShowCloth.transform);

					GameObject game = HttpInitCreat.InitHttpInitCreat (
						"Prefab/Award/LotteryClothShow", 
						tenShowCloth.transform, 
						new Vector3 (startx + 347 * (i - (rowed == 3 ? 8 : (rowed == 0 ? 0 : rowed * rowed + 1))), 1250 - rowed * 310, 0), 
						0);

					// The press handler is removed so these icons are display only.
					Destroy(game.GetComponentInChildren<IconOnPress>());

					listClothes.Add (game.GetComponent<IconView> ());
				}
				IconView iView = listClothes [i];

				IconModle data = IconRead.Intante.FindIconId(listCloth[i]);
					if (data != null) {
						Material mate = Singleton<AssetsBundleManage>.Instance.LoadAbundleIcon(data.loadAbundle,data.clothSprName, data.kindId);
						Sprite sprFrame = HttpInitCreat.LoadSprite(data.UiFrame);
						iView.SetText (i, data.rarity, data.id, data.clothName, mate, sprFrame, false);
						// The button on the icon is shown only when the data's Num equals 1.
						if(data.Num == 1)
						{
							iView.iconbtn.gameObject.SetActive (true);
						}else{
							iView.iconbtn.gameObject.SetActive (false);
						}
						iView.gameObject.SetActive (true);
					} else {
						// An id that IconRead cannot find is treated as a materia, with its sprite
						// loaded by the raw id.
						Materia mateia = Singleton<MateriaStream>.Instance.GetMateria (listCloth[i]);
						Sprite spr = HttpInitCreat.LoadSprite ("UI/UIPartyMain/Materia/" + listCloth [i]);
						iView.SetText (mateia.MateriaName, spr);
						iView.gameObject.SetActive (true);
				}
				yield return HttpLoop.waitFDS;
			}

		}
	}
}
