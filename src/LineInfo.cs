
/// <summary>
/// Holds per-line layout data in public fields and has no behaviour.
/// </summary>
public class LineInfo  {

	public int startCharIdx;
	public int height;
	public int charCount;
	public string prefix;
	public bool needPostfix;


	public LineInfo(){
	}

}
