/*
 * Holds one tree record. It has ids for the tree, the word, the sort order, the win and fail
 * targets and a direct target, plus a jump type. It also stores left and right NPC names, stands
 * and facial values, feature and drop fields, music and background strings, and arrays of options
 * and terms. Most members are plain get/set pairs with no checks. The Option and Terms getters
 * never return null, because each builds a one-element default array on first read if nothing was
 * assigned. Their setters ignore null, so that default or an earlier array stays in place.
 */
using Game.Tool;

public class Trees
{
	public Trees()
	{

	}

	/// <summary>
	/// Exposed through Word_Id further down.
	/// </summary>
	private string word_Id;

    private string winWordId;

    public string WinWordId
    {
        get
        {
            return winWordId;
        }

        set
        {
            winWordId = value;
        }
    }

    private string failWordId;

    public string FailWordId
    {
        get
        {
            return failWordId;
        }

        set
        {
            failWordId = value;
        }
    }

    // 特征
    private string features;

    public string Features
    {
        get
        {
            return features;
        }

        set
        {
            features = value;
        }
    }

    // 特征
    private string features_Par_X;

    public string Features_Par_X
    {
        get
        {
            return features_Par_X;
        }

        set
        {
            features_Par_X = value;
        }
    }

    // 特征
    private string features_Par_Y;

    public string Features_Par_Y
    {
        get
        {
            return features_Par_Y;
        }

        set
        {
            features_Par_Y = value;
        }
    }

    private string drop_Group;

    public string Drop_Group
    {
        get
        {
            return drop_Group;
        }

        set
        {
            drop_Group = value;
        }
    }

    public string Word_Id
    {
        get
        {
            return word_Id;
        }

        set
        {
            word_Id = value;
        }
    }

    private string tree_Id;

    public string Tree_Id
    {
        get
        {
            return tree_Id;
        }

        set
        {
            tree_Id = value;
        }
    }

    private string tree_Place;

    public string Tree_Place
    {
        get
        {
            return tree_Place;
        }

        set
        {
            tree_Place = value;
        }
    }

    /// <summary>
    /// Word_Sort_Id, Jump_Type and Left_NPC_id are the only int fields; all other fields are
    /// strings or arrays.
    /// </summary>
    private int word_Sort_Id;

    public int Word_Sort_Id
    {
        get
        {
            return word_Sort_Id;
        }

        set
        {
            word_Sort_Id = value;
        }
    }

    private string direct_id;

    public string Direct_id
    {
        get
        {
            return direct_id;
        }

        set
        {
            direct_id = value;
        }
    }

    private int jump_Type;

    public int Jump_Type
    {
        get
        {
            return jump_Type;
        }

        set
        {
            jump_Type = value;
        }
    }

    /// <summary>
    /// Only the left side has an id. The right NPC is described by name, stand and facial alone.
    /// </summary>
    private int left_NPC_id;

    public int Left_NPC_id
    {
        get
        {
            return left_NPC_id;
        }

        set
        {
            left_NPC_id = value;
        }
    }

    private string left_NPC_Name;

    public string Left_NPC_Name
    {
        get
        {
            return left_NPC_Name;
        }

        set
        {
            left_NPC_Name = value;
        }
    }

    private string right_NPC_Name;

    public string Right_NPC_Name
    {
        get
        {
            return right_NPC_Name;
        }

        set
        {
            right_NPC_Name = value;
        }
    }

    private string left_NPC_Stand;

    public string Left_NPC_Stand
    {
        get
        {
            return left_NPC_Stand;
        }

        set
        {
            left_NPC_Stand = value;
        }
    }

    private string left_NPC_Facial;

    public string Left_NPC_Facial
    {
        get
        {
            return left_NPC_Facial;
        }

        set
        {
            left_NPC_Facial = value;
        }
    }

    private string right_NPC_Stand;

    public string Right_NPC_Stand
    {
        get
        {
            return right_NPC_Stand;
        }

        set
        {
            right_NPC_Stand = value;
        }
    }

    private string right_NPC_Facial;

    public string Right_NPC_Facial
    {
        get
        {
            return right_NPC_Facial;
        }

        set
        {
            right_NPC_Facial = value;
        }
    }

    private string word;

    public string Word
    {
        get
        {
            return word;
        }

        set
        {
            word = value;
        }
    }

	/// <summary>
	/// An auto-property, unlike the rest of the class, which uses explicit backing fields.
	/// </summary>
	public string MusicID { get; set; }

    private Option[] option;

    public Option[] Option
    {
        get
        {
            if (option == null)
            {
                // Reading Option before any assignment creates and stores a single option whose
                // jump id is "-1" and whose jump word is empty. Later reads return that same array
                // until a new one is assigned.
                option = new Option[1];
                Option opt= new Option();
                opt.Option_Jump_id = "-1";
                opt.Option_Jump_word = string.Empty ;
                option[0] = opt;
            }
            return option;
        }

        set
        {
            // A null value is ignored, so the array can be replaced but never cleared back to the
            // default.
            if (value == null)
            {
                return;
            }
            option = value;
        }
    }

    private Terms[] terms;

    public Terms[] Terms
    {
        get
        {
            if (terms == null)
            {
                // The default single Terms has all five of its string fields set to empty strings,
                // not null, so callers can read them without null checks.
                terms = new Terms[1];
                Terms opt = new Terms();
                opt.Terms_Place = string.Empty;
                opt.Terms_Reach = string.Empty;
                opt.Terms_Goal = string.Empty;
                opt.Terms_Par_X = string.Empty;
                opt.Terms_Par_Y = string.Empty;
                terms[0] = opt;
            }
            return terms;
        }

        set
        {
            // As with Option, null is ignored and the current or default array is kept.
            if (value == null)
            {
                return;
            }
            terms = value;
        }
    }
    private string back;
    public string Back
    {
        get
        {
            return back;
        }

        set
        {
            back = value;
        }
    }
}
