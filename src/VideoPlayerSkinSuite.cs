/*
 * Skins the parts of a VideoPlayer control. OnApply finds the VideoPlayer on the target and
 * registers a child skin suite for each part. The top and bottom areas get an image skin, the
 * buttons get button skins built from the sprites in Define, and the progress and volume parts get
 * their own default skins. The image and button suites take this suite's DefaultIdentifier.
 */
using UICommon._3dpControl;
using ImageControl;
using OwnBuilt.UI;
using PlayProgressControl;
using UnityButton;
using UnityEngine;
using UnityImage;
using VolumeControl;

namespace VideoPlayerControl {
    [Autofac.Register(typeof (SkinSuiteBase), typeof (VideoPlayerControl))]
    public class VideoPlayerSkinSuite : SkinSuiteBase {
        /// <summary>
        /// Default skin identifier; it is passed on to the image and button suites registered in
        /// OnApply.
        /// </summary>
        public override string DefaultIdentifier { get; set; } = "de1c08e0-29e3-46e5-b9ed-760c0659ca45";
        /// <summary>
        /// Holds the sprite names that OnApply copies into the child skins.
        /// </summary>
        public VideoPlayerSkinDefine Define = new VideoPlayerSkinDefine();
        protected override void OnApply(GameObject target) {
            var player = target.GetComponent<OwnBuilt.UI.VideoPlayer>();
            
            // The top and bottom areas share one suite, both using Define.TopBg.
            base.RegisterAsSkin(new GameObject[]{player.TopArea.gameObject,player.BottomArea.gameObject}, new UnityImageSkinSuite(){DefaultIdentifier = DefaultIdentifier,AssetName = Define.TopBg});

            // One ButtonSkinDefine is filled and registered for each button in turn. Pressed and
            // Highlight use the highlight sprite, and Disable reuses Normal.
            ButtonSkinDefine skin = new ButtonSkinDefine();
            skin.Normal = Define.BigPlayBtnNormal;
            skin.Pressed = Define.BigPlayBtnHighlight;
            skin.Highlight = Define.BigPlayBtnHighlight;
            skin.Disable = Define.BigPlayBtnNormal;
            base.RegisterAsSkin(player.BtnPlayMid.gameObject, new UnityButtonSkinSuite(){DefaultIdentifier = DefaultIdentifier,ButtonSkinDefine = skin});
            
            skin.Normal = Define.PlayBtnNormal;
            skin.Pressed = Define.PlayBtnHighlight;
            skin.Highlight = Define.PlayBtnHighlight;
            skin.Disable = Define.PlayBtnNormal;
            base.RegisterAsSkin(player.BtnPlay.gameObject, new UnityButtonSkinSuite(){DefaultIdentifier = DefaultIdentifier,ButtonSkinDefine = skin});
            
            skin.Normal = Define.PauseBtnNormal;
            skin.Pressed = Define.PauseBtnHighlight;
            skin.Highlight = Define.PauseBtnHighlight;
            skin.Disable = Define.PauseBtnNormal;
            base.RegisterAsSkin(player.BtnPause.gameObject, new UnityButtonSkinSuite(){DefaultIdentifier = DefaultIdentifier,ButtonSkinDefine = skin});
            
            skin.Normal = Define.NextBtnNormal;
            skin.Pressed = Define.NextBtnHighlight;
            skin.Highlight = Define.NextBtnHighlight;
            skin.Disable = Define.NextBtnNormal;
            base.RegisterAsSkin(player.BtnNext.gameObject, new UnityButtonSkinSuite(){DefaultIdentifier = DefaultIdentifier,ButtonSkinDefine = skin});
            
            // The close button is the only one with its own Pressed sprite, separate from
            // Highlight.
            skin.Normal = Define.BtnCloseNormal;
            skin.Pressed = Define.BtnClosePressed;
            skin.Highlight = Define.BtnCloseHighlight;
            skin.Disable = Define.BtnCloseNormal;
            base.RegisterAsSkin(player.BtnClose.gameObject, new UnityButtonSkinSuite(){DefaultIdentifier = DefaultIdentifier,ButtonSkinDefine = skin});
            
            skin.Normal = Define.FullScreenBtnNormal;
            skin.Pressed = Define.FullScreenBtnHighlight;
            skin.Highlight = Define.FullScreenBtnHighlight;
            skin.Disable = Define.FullScreenBtnNormal;
            base.RegisterAsSkin(player.BtnFullScreen.gameObject, new UnityButtonSkinSuite(){DefaultIdentifier = DefaultIdentifier,ButtonSkinDefine = skin});
            
            // The exit-full-screen button uses the LiteScreen sprites.
            skin.Normal = Define.LiteScreenBtnNormal;
            skin.Pressed = Define.LiteScreenBtnHighlight;
            skin.Highlight = Define.LiteScreenBtnHighlight;
            skin.Disable = Define.LiteScreenBtnNormal;
            base.RegisterAsSkin(player.BtnExitFullScreen.gameObject, new UnityButtonSkinSuite(){DefaultIdentifier = DefaultIdentifier,ButtonSkinDefine = skin});
            
            // The progress and volume skins are created without DefaultIdentifier or sprites from
            // Define.
            base.RegisterAsSkin(player.PlayProgress.gameObject, new PlayProgressSkin());
            base.RegisterAsSkin(player.VolumeComponent.gameObject, new VolumeControlSkin()); 
        }
    }
}
