/*
 * Shows a panel for buying a competition push: enabling it looks up the buy button once and sets
 * whether it can be pressed, and pressing buy closes the panel, checks three conditions and then
 * sends the purchase request.
 */
using Game.Sockets;
using Game.Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Match
{
	public class _MatchCrystal : UIBaseMono
	{
		private Button matchCrystalBuy;

		private static System.Action<string, int> op;

		private void OnEnable()
		{
			if (matchCrystalBuy == null)
			{
				matchCrystalBuy = UIBaseMono.GetObject<Button>("MatchCrystalBuy", base.gameObject);
			}
			// The button stays usable while no competition is open, or while PushRemains is below
			// 100; for example, an open competition with 100 disables it.
			matchCrystalBuy.interactable = !SetCompetitionDressSmg.IsCompetitionOpen || SetCompetitionDressSmg.PushRemains < 100;
		}

		public void Exit()
		{
			base.gameObject.SetActive(value: false);
		}

		public void MatchCrystalBuy()
		{
            Exit();
			// Because the test is <=, a player exactly at the join level is refused.
			if (UserPlayer.Instance.Level <= FontTool.tryParse(ZhLanguage.GetVariable("competition_join_lv")))
			{
				HttpLoop.Instance.ErrorSmgPrompt(0, base.transform, Singleton<Language>.Instance.Get("21318"));
				return;
			}
			if (!SetCompetitionDressSmg.IsCompetitionOpen)
			{
				HttpLoop.Instance.ErrorSmgPrompt(0, base.transform, Singleton<Language>.Instance.Get("21319"));
				return;
			}
			if (UserPlayer.Instance.muserMatch.ClothMatchList.Count <= 0)
			{
				HttpLoop.Instance.ErrorSmgPrompt(0, base.transform, Singleton<Language>.Instance.Get("21320"));
				return;
			}
			SerializeMode serializeMode = new SerializeMode();
			serializeMode.Set();
			// MatchCrystalSmg.MatchCrystalAriver handles the reply.
			new HttpPublishClient(JsonUtility.ToJson(serializeMode), "buy_competition_push", MatchCrystalSmg.MatchCrystalAriver, 1);
		}
	}
}
