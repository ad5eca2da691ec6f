/*
 * Wraps a VideoPlayer component as an editor control: it exposes the player's parts as sub-control
 * fields and passes playback calls on to the player. OnAwake finds the player, subscribes to
 * runtime mode changes and registers the video asset's callbacks, which update the player's
 * FilePath and status as the asset starts loading, applies or unloads. The source type decides
 * where the path comes from: Streaming takes it from Path, Local from the asset's LocalPath.
 * OnSerialize clears whichever source is not in use, and entering play mode may start playback on
 * its own.
 */
using System;
using Autofac;
using Common;
using Common._3dpControl;
using ImageControl;
using Newtonsoft.Json;
using Inspector.UI;
using NAssetsDatabase;
using OwnBuilt.UI;
using UICommon.Editor;
using UICommon.Serialize;
using UICommon._3dpControl;
using UnityButton;
using UnityImage;
using UnityText;
using PlayProgressControl;
using VolumeControl;
using UnityEngine;
using UnityEngine.Events;

namespace VideoPlayerControl {
    /// <summary>
    /// Registered as an IControl under VideoPlayerControlInfo.ControlType, the same key
    /// VideoPlayerControlFactory is registered under.
    /// </summary>
    [Autofac.Register(typeof (IControl), VideoPlayerControlInfo.ControlType)]
    [DefaultValueClass]
    public class VideoPlayerControl : Control {
        /// <summary>
        /// These sub-control fields are filled by VideoPlayerControlFactory.Mount, each one
        /// wrapping a child object of the player.
        /// </summary>
        public UnityImage.UnityImage TopControl;
        public UnityImage.UnityImage BottomControl;
        public UnityText.UnityText TitleControl;
        /// <summary>
        /// Not serialized and hidden from the inspector; ApplyGifSkin sets up the ImageControl on
        /// the player's LoadingGif object directly.
        /// </summary>
        [JsonIgnore]
        [HideIn_Inspector]
        public ImageControl.ImageControl LoadingGif;
        public UnityText.UnityText CurrTimeControl;
        public UnityText.UnityText SepControl;
        public UnityText.UnityText TotalTimeControl;
        public UnityButton.UnityButton BtnCloseControl;
        public UnityButton.UnityButton BtnPlayMidControl;
        public UnityButton.UnityButton BtnPlayControl;
        public UnityButton.UnityButton BtnPauseControl;
        public UnityButton.UnityButton BtnNextControl;
        public UnityButton.UnityButton BtnFullScreenControl;
        public UnityButton.UnityButton BtnExitFullScreenControl;
        public PlayProgressControl.PlayProgressControl ProgressControl;
        public VolumeControl.VolumeControl VolumeControl;
        
        /// <summary>
        /// Fetched in OnAwake, and every playback method and forwarding property uses it, so none
        /// of them work before OnAwake has run.
        /// </summary>
        [JsonIgnore]
        public VideoPlayer UiVideoPlayer;
        
        /// <summary>
        /// Created with the control and never replaced; RegisterAssetVideo attaches its callbacks
        /// during OnAwake.
        /// </summary>
        private readonly AssetVedio _videoResource = new AssetVedio();
        public AssetVedio VideoResource => _videoResource;
        
        private string _filePath = string.Empty;
        private VideoSourceType _videoSourceType = VideoSourceType.Local;
        
        public VideoSourceType VideoSourceType {
            get { return _videoSourceType; }
            // Only stores and logs the value; it does not clear or reload anything, so a switch
            // takes effect at the next Path assignment, asset apply or OnSerialize.
            set {
                _videoSourceType = value;
                Debug.Log($"VideoSourceType {value}");
            }
        }

        [System.ComponentModel.DefaultValue("")]
        public string Path
        {
            get{return _filePath;}
            // Acts only in Streaming mode, where it reports Loading, passes the value to the
            // player and stores it; in Local mode the value is dropped and the getter keeps the
            // old one, so VideoSourceType must be set to Streaming before Path.
            set
            {
                if (_videoSourceType == VideoSourceType.Streaming)
                {
                    UiVideoPlayer.PlayerProxy.OnPlayStausValueChanged?.Invoke(PlayStaus.Loading);
                    UiVideoPlayer.FilePath = value;
                    _filePath = value;
                }
               
            }
        }
        
        [HideIn_Inspector]
        [Obsolete("该接口已废弃")]
        [JsonIgnore]
        public bool IsLoop {
            get { return UiVideoPlayer.IsLoop; }
            set { UiVideoPlayer.IsLoop = false; }
        }
        [HideIn_Inspector]
        [Obsolete("该接口已废弃")]
        [JsonIgnore]
        public bool IsAutoPlay
        {
            get { return UiVideoPlayer.IsAutoPlay; }
            set { UiVideoPlayer.IsAutoPlay = false; }
        }
        
        /// <summary>
        /// Always returns null and ignores writes; AttachTargetInFullScreen takes its place.
        /// </summary>
        [JsonIgnore]
        [Obsolete("该接口已废弃，请使用AttachTargetInFullScreen代替")]
        public Canvas FullScreenCanvas
        {
            get { return null; }
            set { }
        }

        [JsonIgnore]
        public RectTransform AttachTargetInFullScreen
        {
            get { return UiVideoPlayer.AttachTargetInFullScreen; }
            set { UiVideoPlayer.AttachTargetInFullScreen = value; }
        }
        
        /// <summary>
        /// Kept so that OnDestroy unsubscribes from the same runtime instance that OnAwake
        /// subscribed to.
        /// </summary>
        private Common.IRuntime _runtime;
        
        protected override void OnAwake() {
            base.OnAwake();
            UiVideoPlayer = GetComponent<VideoPlayer>();
            var container = Autofac.DependencyInjection.Container;
            _runtime = container.Resolve<IRuntime>();
            _runtime.RuntimeContextChangedEvent += Runtime_RuntimeContextChangedEvent;

            // Must come after UiVideoPlayer is assigned, because the registered callbacks use the
            // player.
            RegisterAssetVideo();
        }

        protected override void OnStart() {
            base.OnStart();
            ApplyGifSkin(UiVideoPlayer);
        }

        /// <summary>
        /// Resets the unused source before saving: in Streaming the asset is unloaded and an empty
        /// _filePath also clears the player; in Local _filePath is emptied and the player is
        /// cleared if the asset is not valid.
        /// </summary>
        public override void OnSerialize() {
            base.OnSerialize();

            switch (_videoSourceType)
            {
                case VideoSourceType.Streaming:
                    VideoResource.Unload();
                
                    if (String.IsNullOrEmpty(_filePath))
                    {
                        UiVideoPlayer.FilePath = string.Empty;
                    }
                    break;
                case VideoSourceType.Local:
                    _filePath = string.Empty;
                    if (!VideoResource.IsValid)
                    {
                        UiVideoPlayer.FilePath = string.Empty;
                    }
                    break;
                default:
                    // Reached only for a value outside the two defined enum members, for example a
                    // cast integer 2.
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        protected override void OnDestroy()
        {
            base.OnDestroy();
            _runtime.RuntimeContextChangedEvent -= Runtime_RuntimeContextChangedEvent;
        }
        
        /// <summary>
        /// The start callback reports Loading. The apply callback copies LocalPath into the player,
        /// but only in Local mode, so in Streaming mode the streamed path is left alone. The unload
        /// callback clears the path and reports Unload.
        /// </summary>
        private void RegisterAssetVideo()
        {
            _videoResource.SetOnStartApplyCallback(asset =>
            {
                UiVideoPlayer.PlayerProxy.OnPlayStausValueChanged?.Invoke(PlayStaus.Loading);
            });
            
            _videoResource.SetApplyCallback(gameObject, () =>
            {
                try
                {
                    if (_videoSourceType == VideoSourceType.Local)
                    {
                        UiVideoPlayer.FilePath = _videoResource.LocalPath;
                    }
                }
                catch (Exception e)
                {
                    UiVideoPlayer.PlayerProxy.OnPlayStausValueChanged?.Invoke(PlayStaus.Failed);
                    NotifyMessage.SendWarning(e.Message);
                }
            }, () =>
            {
                UiVideoPlayer.FilePath = string.Empty;
                UiVideoPlayer.PlayerProxy.OnPlayStausValueChanged?.Invoke(PlayStaus.Unload);
            });
        }

        private void Runtime_RuntimeContextChangedEvent(Common.RuntimeMode mode)
        {
            switch (mode)
            {
                case Common.RuntimeMode.EditMode: break;
                // Auto-play happens only when all of these hold: the player's IsAutoPlay flag is
                // set, the asset is valid and flushed, and the player is not already Loading.
                // Otherwise entering PlayMode does nothing.
                case Common.RuntimeMode.PlayMode: if(IsAutoPlay && _videoResource != null && _videoResource.IsValid && _videoResource.IsFlushed && UiVideoPlayer.PlayStaus != PlayStaus.Loading)Play(); break;
            }
        }
        
        public void Play()
        {
            UiVideoPlayer.Play();
        }

        public void Pause()
        {
            UiVideoPlayer.Pause();
        }
        
        public void Stop()
        {
            UiVideoPlayer.Stop();
        }

        public void Seek(float value) {
            UiVideoPlayer.Seek(value);
        }

        public void EnterFullScreen()
        {
            UiVideoPlayer.EnterFullScreen();
        }

        public void ExitFullScreen()
        {
            UiVideoPlayer.ExitFullScreen();
        }

        /// <summary>
        /// Toggles the player's own close button object, not the BtnCloseControl wrapper.
        /// </summary>
        public void CloseButtonSetActive(bool isShow)
        {
            UiVideoPlayer.BtnClose.gameObject.SetActive(isShow);
        }
        
        /// <summary>
        /// The image type is set to SequenceImage first, then the sprite sequence with the fixed
        /// identifier is applied.
        /// </summary>
        private void ApplyGifSkin(VideoPlayer player)
        {
            var gifControl = player.LoadingGif.GetComponent<ImageControl.ImageControl>();
            gifControl.ImageType = ImageType.SequenceImage;
            gifControl.SquenceSprites.Apply("afb14438-3f54-4fd5-8756-c0a439a0bfe8");
        }
    }
}
