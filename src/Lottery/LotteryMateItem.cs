using UnityEngine.UI;
using UnityEngine;
using Game.Tool;

namespace Lottery
{
    public class LotteryMateItem : MateriaItem
    {
        /// <summary>
        /// Stays -1 until a SetMateriaItem overload assigns the id used for matching.
        /// </summary>
        protected int id = -1;

        protected Text canSelectNum;
        protected Text canUseNum;

        /// <summary>
        /// 是否被选中
        /// </summary>
        protected bool isSel;

        public Texture texIcon
        {
            get
            {
                return rawMateriaIcon.texture;
            }
        }

        public int Id
        {
            get
            {
                return id;
            }
        }

        public bool IsSel
        {
            get
            {
                return isSel;
            }
        }

        protected override void Awake()
        {
            // Index 1 takes the second RawImage among this object and its children, so at least
            // two must exist, in that order.
            rawMateriaIcon = this.gameObject.GetComponentsInChildren<RawImage>()[1];

            // Labels are assigned by hierarchy order, so at least four Text components are needed
            // and reordering children swaps them.
            var txts = this.gameObject.GetComponentsInChildren<Text>();

            texNum = txts[0];
            texName = txts[1];

            canUseNum = txts[2];
            canSelectNum = txts[3];
        }

        /// <summary>
        /// Only stores the flag and changes nothing on screen.
        /// </summary>
        public void SetSelect(bool isSelect)
        {
            isSel = isSelect;
        }

        //传递id进去用来和MateriaData进行匹配
        public void SetMateriaItem(int id,int mIcon,string name,int num2,int num3)
        {
            this.id = id;
            canUseNum.text = Singleton<Language>.Instance.Get("20151") + num2;
            // For example, num3 = 3 displays "x3".
            canSelectNum.text = "x" + num3;

            base.SetMateriaItem(mIcon,name,-1);
        }

        //传递id进去用来和MateriaData进行匹配
        public void SetMateriaItem(int id, int mIcon, string name, int num2, int num3,int price,string cointype)
        {
            this.id = id;
            canUseNum.text = Singleton<Language>.Instance.Get("20151") + num2;
            canSelectNum.text = "x" + num3;

            base.SetMateriaItem(mIcon, name, -1);
            

            // The comparison is exact and case-sensitive, so any other value, including null, gets
            // the second sprite.
            if (cointype == "diamond")
            {
                this.transform.Find("MatchCoin/MatchCoinIcon").GetComponent<Image>().sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/4_zuanshi_1");
            }
            else
            {
                this.transform.Find("MatchCoin/MatchCoinIcon").GetComponent<Image>().sprite = HttpInitCreat.LoadSprite("UI/UIPartyMain/UITask/4_jinbi_1");
            }
            // The price is shown as a plain integer, so 150 displays "150".
            this.transform.Find("MatchCoin/MatchCoinTex").GetComponent<Text>().text = price.ToString();
        }
    }
}
