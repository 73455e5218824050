/*
 * Award kinds counting upward from eNone at zero, so inserting a member shifts every later number,
 * and a contract that shows an award by good id under a parent Transform with a callback and a
 * count defaulting to 1.
 */
using System;
using UnityEngine;

namespace Game.Award
{
	public enum eAwardType
	{
		eNone = 0,

		//----------BG
		eCoin,
		eDiamond,
		eLove,
		ePower,
		eIgold,
		eMetaril,//材料
		eGen,

		//----------task
		eCloth,
		eLottery,
		eDegian,
		eBattle,
		eCompetition,

		//----------vip
		eMonthCard,
		eLotteryPointsHeart,
		eLotteryPointsDiamond,
		eLotteryPointsActivity,
	}

	public interface IAwardType 
	{
		void AwardShow(int mGoodId,Transform mParent,Action action,int num = 1);
	}
}
