/*
 * Base classes for data records: Metadata holds an integer Id, MetaName adds a Name, and MetaType
 * adds a Type on top of that.
 */
using Game.Tool;

namespace Game.ModleMate{
	/// <summary>
	/// ID基础类
	/// </summary>
	public class Metadata{

		private int id ;
		/// <summary>
		/// The setter is protected, so only derived classes assign Id, as the Ticket constructor
		/// does.
		/// </summary>
		public int Id { get { return id; } protected set { id = value; } }

		public Metadata(){

        }

	}

	/// <summary>
	/// 名字相关基础类
	/// </summary>
	public class MetaName:Metadata
	{
		private string name ;
		public string Name { 
			get { 
				return name ; 
			} 
			set { 
				name = value; 
			}
		}

		public MetaName (){

		}
	}

    /// <summary>
	/// 分类相关基础类
	/// </summary>
	public class MetaType:MetaName
    {
	
		
		// 分类
		private string type;
		public string Type {
			get { 
				return type; 
			} 
			set { 
				type = value; 
			} 
		}


        public MetaType()
        {
			
        }
    }

}
