/*
 * Types out an NPC line one character at a time inside a fixed-size Text, one page at a time.
 * SetWord lays the text out with a TextGenerator to get each line's start index and height,
 * records which color tag is still open from the line before, and starts NpcWordPrinter on a
 * repeating timer. The printer reveals characters up to the current line end, closes any open
 * color tag and pads the rest of the line with transparent text. ShowAllOrNextPageOrNextContent
 * completes the current page, starts the next one or ends, and ActiveFinish receives false once
 * all text is shown.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Text;

public class Test : MonoBehaviour {
    public Text textInput;
    public Text NpcWord;
    public Button nextButton;

    public static readonly char chColor = '<';
    /// <summary>
    /// This is the method name used by InvokeRepeating and CancelInvoke, so renaming NpcWordPrinter
    /// means changing this string too.
    /// </summary>
    public static readonly string stCallPrinter = "NpcWordPrinter";
    /// <summary>
    /// A full opening tag is these 8 characters plus six hex digits and a closing bracket, 15 in
    /// all, as in &lt;color=#ff0000&gt;.
    /// </summary>
    public static readonly string m_Builder = "<color=#";
    public static readonly string strTagColor = "</color>";
    /// <summary>
    /// Seconds between printed characters.
    /// </summary>
    public float mSpeedWord = 0.05f;
    
    /// <summary>
    /// Color tag still open at the first visible line; it is prepended so the visible text keeps
    /// its color after earlier lines scroll away.
    /// </summary>
    private string strPrefix = string.Empty;
    private string wordStr;
    private LineInfo[] lines;
    /// <summary>
    /// Sum of line heights from startLineIndex through currentLine, kept at or under textHeight by
    /// scrolling in MoveToNextLine.
    /// </summary>
    private int currentHeight;
    /// <summary>
    /// Index in wordStr of the first character shown; it moves forward as lines scroll out of the
    /// box.
    /// </summary>
    private int startCharIndex;
    private int startLineIndex;
    private int currentLine;
    private int currentLineEndCharIndex; //当前行的最后一个字符索引

    private int currentCharIndex;
    private int pageStartLine;
    private int pageEndLine; //当前文本框的最后一行（非当前行）
    private int textHeight;
    /// <summary>
    /// Non-null while a color tag opened by the printer has not yet been closed.
    /// </summary>
    private StringBuilder strBuilder;
    public Action<bool> ActiveFinish;

    private bool isFinish;
    /// <summary>
    /// True while text is still being shown; setting it to false reports completion through
    /// ActiveFinish.
    /// </summary>
    public bool IsFinish
    {
        get
        {
            return isFinish;
        }
        private set
        {
            isFinish = value;
            if (!isFinish && ActiveFinish != null)
            {
                ActiveFinish(isFinish);
            }
        }
    }

    public void SetWord(string word)
    {
        NpcWord.text = string.Empty;
        IsFinish = true;
        //1得到显示区域宽度，换行高度等信息
        RectTransform rect = NpcWord.GetComponent<RectTransform>();
        TextGenerationSettings setting = NpcWord.GetGenerationSettings(new Vector2(rect.rect.width, rect.rect.height));
        textHeight = (int)rect.rect.height;
        //2 有了区域宽度等信息之后就可以生成换行信息了
        setting.verticalOverflow = VerticalWrapMode.Overflow;
        setting.lineSpacing = NpcWord.lineSpacing;
        setting.scaleFactor = 1;
        TextGenerator generator = new TextGenerator();
        generator.Populate(word, setting);
        //3 生成换行信息
        lines = new LineInfo[generator.lineCount];
        Debug.Log("<color=#ffff00>" + generator.lines[0].height + "</color>");
        // A line's character count is the gap to the next line's start, so starts 0 and 12 give
        // 12; the last line has no successor and is handled below.
        for (int i = 0; i < generator.lineCount - 1; i++)
        {
            UILineInfo line = generator.lines[i];
            UILineInfo nextLine = generator.lines[i + 1];
            lines[i] = new LineInfo
            {
                startCharIdx = line.startCharIdx,
                height = line.height,
                charCount = nextLine.startCharIdx - line.startCharIdx,
                prefix = string.Empty,
                needPostfix = false
            }; //当前行的长度
        }
        //4 最后一行需要特殊处理
        if (generator.lineCount > 0)
        {
            UILineInfo line = generator.lines[generator.lineCount - 1];
            lines[generator.lineCount - 1] = new LineInfo
            {
                startCharIdx = line.startCharIdx,
                height = line.height,
                charCount = word.Length - line.startCharIdx, 
                prefix = string.Empty,
                needPostfix = false
            }; //当前行的长度
        }
        string effectivePrefix = string.Empty;
        // Carries open color tags across line breaks. If the previous line's last opening tag
        // comes after its last closing tag, this line inherits that 15-character tag as its
        // prefix; a later closing tag clears it, and a line with neither keeps the prefix carried
        // from before.
        for (int i = 1; i < lines.Length; i++)
        {
            LineInfo line = lines[i];
            LineInfo lastLine = lines[i - 1];
            int nearBuilder = word.LastIndexOf(m_Builder, line.startCharIdx - 1, lastLine.charCount);
            int TagColor = word.LastIndexOf(strTagColor, line.startCharIdx - 1, lastLine.charCount);
            if (TagColor < nearBuilder)
            {
                effectivePrefix = word.Substring(nearBuilder, 15);
            }
            else if (TagColor != -1)
            {
                effectivePrefix = string.Empty;
            }
            lines[i].prefix = effectivePrefix;
            if (!string.IsNullOrEmpty(effectivePrefix))
            {
                lastLine.needPostfix = true;
            }
        }

        wordStr = word;
        strBuilder = null;
        // InitStartLine reads lines[0], so it runs only after the line table is built.
        InitStartLine();
        //计算当前行后面能够显示的行
        CalculatePageInfo(0);
        if (!string.IsNullOrEmpty(wordStr))
        {
            // The first character prints after 0.01 seconds, then one every mSpeedWord seconds.
            InvokeRepeating(stCallPrinter, 0.01f, mSpeedWord);
        }
        else
        {
            MoveToNextLine();
        }
    }

    void InitStartLine()
    {
        currentHeight = lines[0].height;
        startCharIndex = lines[0].startCharIdx;
        startLineIndex = 0;
        currentLine = 0;
        // The end index is inclusive: a first line of 12 characters starting at 0 ends at 11.
        currentLineEndCharIndex = lines[0].startCharIdx + lines[0].charCount - 1;
        currentCharIndex = 0;
        strPrefix = string.Empty;
    }

    void MoveToNextLine()
    {
        int newLine = currentLine + 1;
        //是否到达当前显示的最后一行
        if (newLine > pageEndLine)
        {
            //已经完整播放了所有文字，停止计时器
            if (currentCharIndex >= currentLineEndCharIndex)
            {
                IsFinish = false;
            }
            CancelInvoke(stCallPrinter);
            return;
        }
        LineInfo line = lines[newLine];
        // Scrolls by one line only: it drops the top line's height and starts display at the next
        // line, which brings that line's carried tag in as the prefix.
        if (currentHeight + line.height > textHeight)
        {
            currentHeight -= lines[startLineIndex].height;
            startLineIndex++;
            //这里肯定会有一个行高组合超过了可显示的高度，所以查询这个startLineIndex一定有效
            startCharIndex = lines[startLineIndex].startCharIdx;
            strPrefix = lines[startLineIndex].prefix;
        }
        currentLine = newLine;
        currentCharIndex = line.startCharIdx;
        currentLineEndCharIndex = currentCharIndex + line.charCount - 1;
        currentHeight += line.height;
    }

    /// <summary>
    /// Finds how many lines starting at nextLineIndex fit in the box and stores them as
    /// pageStartLine through pageEndLine; it returns false once nextLineIndex is past the last
    /// line.
    /// </summary>
    private bool CalculatePageInfo(int nextLineIndex)
    {
        if (nextLineIndex >= lines.Length)
        {
            return false;
        }
        //从这里开始确定当前可显示的行数（pageEndLine）
        int height = lines[nextLineIndex].height;
        int nextLine = nextLineIndex;
        // A line taller than the box still gets a page of its own.
        if (height > textHeight)
        {
            Debug.LogError("text box height too low");
            nextLine++;
        }
        // Adds lines while the running height fits, exiting one past the last line that fits. With
        // a box of 100 and heights 40, 40, 40 from index 0: 40 fits, 80 fits, 120 does not, so
        // pageEndLine is 1.
        while (height <= textHeight)
        {
            nextLine++;
            if (nextLine >= lines.Length)
            {
                break;
            }
            height += lines[nextLine].height;
        }
        pageEndLine = nextLine - 1;
        pageStartLine = nextLineIndex;
        return true;
    }

    public void ShowAllOrNextPageOrNextContent()
    {
        // While the page is still printing, a call shows the whole page at once; otherwise the
        // next page starts, or, with none left, completion is reported.
        if (currentLine < pageEndLine || currentCharIndex < currentLineEndCharIndex)
        {
            CancelInvoke(stCallPrinter);
            string prefix = lines[pageStartLine].prefix;
            int start = lines[pageStartLine].startCharIdx;
            // Spans from the page's first line to the end of its last line, wrapped in the carried
            // prefix and, where needed, a closing tag.
            int charCount = (lines[pageEndLine].startCharIdx + lines[pageEndLine].charCount) - start;
            string postfix = lines[pageEndLine].needPostfix ? strTagColor : string.Empty;
            NpcWord.text = prefix + wordStr.Substring(start, charCount) + postfix;
            // Walks the cursor through the remaining lines so the scroll state matches the page
            // now shown.
            while (currentLine < pageEndLine)
            {
                MoveToNextLine();
            }
            currentLine = pageEndLine;
            currentCharIndex = currentLineEndCharIndex;
            // Prepares the color tag the next page opens inside, so the printer will close it
            // there.
            if (pageEndLine + 1 < lines.Length)
            {
                if (!string.IsNullOrEmpty(lines[pageEndLine + 1].prefix))
                {
                    strBuilder = new StringBuilder(lines[pageEndLine + 1].prefix);
                }
                else
                {
                    strBuilder = null;
                }
            }
            if (pageEndLine + 1 >= lines.Length)
            {
                IsFinish = false;
            }
        }
        else if (CalculatePageInfo(pageEndLine + 1))
        {
            MoveToNextLine();
            InvokeRepeating(stCallPrinter, 0.01f, mSpeedWord);
        }
        else
        {
            IsFinish = false;
        }
    }

    void NpcWordPrinter()
    {
        // At a '<', reads up to eight characters; if they form the opening tag and a full
        // 15-character tag fits, the tag is stored and the cursor jumps 14 ahead onto its closing
        // bracket.
        if (wordStr[currentCharIndex] == chColor)
        {
            strBuilder = new StringBuilder();
            int pos = currentCharIndex;
            for (int i = pos; i < pos + 8 && i < wordStr.Length; i++)
            {
                if (wordStr[i] == '\0')
                {
                    break;
                }
                strBuilder.Append(wordStr[i]);
            }
            if (strBuilder.ToString() != m_Builder || pos + 15 > wordStr.Length)
            {
                strBuilder = null;
            }
            else
            {
                strBuilder.Append(wordStr.Substring(pos + 8, 7));
                currentCharIndex += 14;
            }
        }
        
        if (strBuilder != null)
        {
            // Inside a color run, if the next character does not start a tag, the text so far is
            // shown with a closing tag added. If it does, the cursor jumps 8 ahead onto the end of
            // the closing tag and the open tag is dropped.
            if (currentCharIndex + 1 <= currentLineEndCharIndex)
            {
                StringBuilder strShow = new StringBuilder(strPrefix);
                if (wordStr[currentCharIndex + 1] != chColor)
                {
                    //<color=#ff0000>钱包 当前行 已经打印了1个字符， 我们要给它加尾巴！
                    strShow.Append(wordStr.Substring(startCharIndex, currentCharIndex - startCharIndex + 1));
                    strShow.Append(strTagColor);
                    NpcWord.text = strShow.ToString();
                }
                else
                {
                    currentCharIndex += 8;
                    NpcWord.text = strPrefix + wordStr.Substring(startCharIndex, currentCharIndex - startCharIndex + 1);
                    //结束号标识也无需记录了
                    strBuilder = null;
                }
            }
            else
            {
                // On the line's last character the tag is closed right away.
                NpcWord.text = strPrefix + wordStr.Substring(startCharIndex, currentCharIndex - startCharIndex + 1) + strTagColor;
            }
        }
        else
        {
            NpcWord.text = strPrefix + wordStr.Substring(startCharIndex, currentCharIndex - startCharIndex + 1);
        }
        currentCharIndex++;
        // The rest of the line is appended with its tags stripped, in a fully transparent color,
        // so the shown characters are laid out as if the whole line were already there.
        if (currentCharIndex < currentLineEndCharIndex)
        {
            NpcWord.text += "<color=#00000000>" + GetRawString(wordStr.Substring(currentCharIndex, currentLineEndCharIndex - currentCharIndex + 1)) + "</color>";
        }
        // Past the line's inclusive end, the cursor moves to the next line, or the timer stops at
        // the end of the page.
        if (currentCharIndex > currentLineEndCharIndex)
        {
            MoveToNextLine();
        }
    }

    /// <summary>
    /// Removes every tag from the first '&lt;' to the next '&gt;' and keeps the text between tags;
    /// a '&lt;' with no later '&gt;' stays as text. For example, a&lt;b&gt;c gives ac, and a&lt;b
    /// stays a&lt;b.
    /// </summary>
    string GetRawString(string str)
    {
        int left = 0;
        int start = str.IndexOf('<', left);
        StringBuilder strRaw = new StringBuilder();
        while (start != -1)
        {
            strRaw.Append(str.Substring(left, start - left));
            int end = str.IndexOf('>', start);
            if (end == -1)
            {
                left = start;
                start = str.IndexOf('<', start + 1);
                continue;
            }
            left = end + 1;
            start = str.IndexOf('<', left);
        }
        strRaw.Append(str.Substring(left));
        return strRaw.ToString();
    }
}
