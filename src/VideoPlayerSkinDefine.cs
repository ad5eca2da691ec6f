namespace VideoPlayerControl {
    /// <summary>
    /// Asset names of the player's skin, which VideoPlayerSkinSuite hands to the bars and buttons.
    /// </summary>
    public class VideoPlayerSkinDefine {
        public string TopBg;
        public string BigPlayBtnNormal;
        public string BigPlayBtnHighlight;
        public string PlayBtnNormal;
        public string PlayBtnHighlight;
        public string PauseBtnNormal;
        public string PauseBtnHighlight;
        public string NextBtnNormal;
        public string NextBtnHighlight;
        public string BtnCloseNormal;
        public string BtnClosePressed;
        public string BtnCloseHighlight;
        public string FullScreenBtnNormal;
        public string FullScreenBtnHighlight;
        public string LiteScreenBtnNormal;
        public string LiteScreenBtnHighlight;
    }
}
