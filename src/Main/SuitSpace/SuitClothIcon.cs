/*
 * Drives one clothing or suit tile. Awake binds child Images and Texts by their position in the
 * hierarchy. SetClothesIcon then fills the tile with a star-tier frame, an icon drawn from either
 * a material or a sprite, a name, a count line and optional star markers. SetTouch and OnDisable
 * toggle the selection highlight, and callers attach click handling through TouchSuit.
 * SetClothesIcon uses fields set in Awake, so it must run after the component has woken.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Game.ModleMate;

namespace Main.SuitSpace
{
    public class SuitClothIcon : MonoBehaviour
    {
        /// <summary>
        /// Prefix of the frame sprite path under Resources; SetClothesIcon appends a tier of 0, 1
        /// or 2.
        /// </summary>
        public static readonly string clothIconFramePath = "UI/FreeCloth/frame_";
        private Image imgFrame;
        private Image imgIcon;
        private Image imgSelect;
        private Image imgDang;
        private Text texName;
        private Text texNum;

        private Button btnTouch;

        private int clothId;

        public int ClothId {
            get {
                return clothId;
            }
        }

        public Button TouchSuit {
            get {
                return btnTouch;
            }
        }

        void Awake()
        {
            // Fields are picked by index from GetComponentsInChildren results (this object first,
            // then active children depth-first), so reordering Images or Texts in the prefab
            // rebinds them; Image entries 0 and 3 are not kept.
            Image[] imgTemp = this.gameObject.GetComponentsInChildren<Image>();
            Text[] txtTemp = this.gameObject.GetComponentsInChildren<Text>();
            btnTouch = this.gameObject.GetComponentInChildren<Button>();
            this.imgFrame = imgTemp[2];
            this.imgIcon = imgTemp[1];
            this.imgDang = imgTemp[4];
            this.imgSelect = imgTemp[5];
            this.texName = txtTemp[0];
            this.texNum= txtTemp[1];
            imgSelect.gameObject.SetActive(false);

        }
        private void OnDisable()
        {
            // A tile shown again starts unselected until SetTouch(true).
            imgSelect.gameObject.SetActive(false);
        }

        void Destroy()
        {
            btnTouch.onClick.RemoveAllListeners();
        }
        //影响这个图标是不是选中的状态状态，
        public void SetTouch(bool isTouch)
        {
            imgSelect.gameObject.SetActive(isTouch);
        }

        /// <summary>
        /// 设置套装图标信息的
        /// </summary>
        /// <param name="clothid">套装ID</param>
        /// <param name="sprIcon">套装图标材质球</param>
        /// <param name="starNum">套装的星级</param>
        /// <param name="num">套装的数量</param>
        /// <param name="name">名称</param>
        /// <param name="sprMaterial">材质形象的图标</param>
        public void SetClothesIcon(int clothid,Material sprIcon, int starNum,int num, string name, Sprite sprMaterial = null,int isDang=0)
        {
            clothId = clothid;
            // Tier from stars: above 4 gives 2, 3 or 4 gives 1, anything lower gives 0; starNum 5
            // loads UI/FreeCloth/frame_2.
            int templevel = 0;
            if (starNum > 4)
                templevel = 2;
            else if (starNum > 2)
                templevel = 1;
            this.imgFrame.sprite = Resources.Load(clothIconFramePath+templevel, typeof(Sprite)) as Sprite;
            // A null material switches to sprite mode (native size, lifted 20 units); otherwise
            // the material fills a fixed 256 by 256 rect.
            if (sprIcon == null)
            {
                imgIcon.material = null;
                imgDang.gameObject.SetActive(false);
                this.imgIcon.sprite = sprMaterial;
                this.imgIcon.SetNativeSize();
                imgIcon.GetComponent<RectTransform>().anchoredPosition3D=new  Vector3(0,20,0);
            }
            else
            {
                this.imgIcon.material = sprIcon;
                imgIcon.GetComponent<RectTransform>().sizeDelta=new Vector2(256,256);
                imgIcon.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3.6f, -8.8f);
            }
           
            this.texName.text = name;
            // These branches set imgDang's final state: with a count of 0 it shows only when
            // isDang is 0; with any other count it is hidden.
            if (num==0)
            {
                imgDang.gameObject.SetActive(isDang==0);
                  this.texNum.text = Singleton<Language>.Instance.Get("21386");
            }
            else
            {
                imgDang.gameObject.SetActive(false);
               
                this.texNum.text = Singleton<Language>.Instance.Get("20151") + num.ToString();
            }
            // With isDang 1, frame children act as star markers: the first starNum are shown,
            // extras are hidden, and missing ones are created from the Rarity prefab, loaded only
            // when children are too few.
            if (isDang == 1)
            {
                int childCount = this.imgFrame.transform.childCount;
                GameObject dang = null;
                if (childCount < starNum)
                {
                    dang = Resources.Load("Prefab/Party/Rarity") as GameObject;
                }
                else
                {
                    for (int i = starNum; i < childCount; i++)
                    {
                        this.imgFrame.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                for (int i = 0; i < starNum; i++)
                {
                    if (childCount > i)
                    {
                        this.imgFrame.transform.GetChild(i).gameObject.SetActive(true);
                    }
                    else
                    {
                        GameObject dangLevel = Instantiate(dang) as GameObject;
                        Transform t = dangLevel.transform;
                        t.SetParent(this.imgFrame.transform);
                        t.localScale = Vector3.one;
                        // Markers stack 32 units apart at x -105: star 0 at y 5, star 2 at 5 - 64
                        // = -59.
                        t.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-105, 5+(i)*-32, 0);
                    }
                }
            }


        }

    }
}
