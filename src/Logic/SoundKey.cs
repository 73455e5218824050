namespace Logic
{
    /// <summary>
    /// 音效编号 for PlaySounds.PlayBtnSounds: indices into LoadSounds.audioClipList, where
    /// index n is the clip AbundleSound/ButtonMusic/21000(n+1).
    /// </summary>
    public static class SoundKey
    {
        public const int UI_result_sing = 23;     //对决胜利
        public const int UI_result_fail = 24;     //对决失败
    }
}
