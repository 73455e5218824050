/*
 * Models a skill: the constructor stores its number in the Id inherited from MetaName, and
 * SkillInfo carries text.
 */
namespace Game.ModleMate
{
    public class Skill : MetaName
    {
        private string skillInfo;
        public Skill(int ID)
        {
            this.Id = ID;
        }

        /// <summary>
        /// Plain pass-through with no checks; it stays null until something assigns it.
        /// </summary>
        public string SkillInfo
        {
            get
            {
                return skillInfo;
            }

            set
            {
                skillInfo = value;
            }
        }
    }
}
