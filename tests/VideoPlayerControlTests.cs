/*
 * Drives the video player control the way the host does and checks what reaches its player: the
 * catalog entry, the mounting of every part, the loading sequence, local and streaming sources,
 * playback, full screen, the close button, saving, auto-play in play mode and skinning. xUnit
 * builds a new instance for each test, so the constructor gives every test a freshly loaded
 * container and its own control. Assertions read the player's state, which its PlayerProxy
 * callback updates, and several tests record each status reported through that callback to check
 * the order of steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Common;
using Common._3dpControl;
using ImageControl;
using OwnBuilt.UI;
using PlayProgressControl;
using UICommon._3dpControl;
using UnityEngine;
using VideoPlayerControl;
using VolumeControl;
using Xunit;

namespace VideoPlayerControl.Tests {
    /// <summary>
    /// Each test gets a control as the host makes it: the container loaded with the plug-in, the
    /// control created by its registered factory, and Start run.
    /// </summary>
    public class VideoPlayerControlTests {
        // Any file on this machine stands for a video, as the stand-in player decodes nothing.
        private static readonly string VideoFile = typeof(VideoPlayerControlTests).Assembly.Location;
        /// <summary>
        /// Nothing ever connects to this address; the tests only compare it with the player's
        /// FilePath.
        /// </summary>
        private const string Address = "rtmp://localhost/live";
        private readonly IContainer _container;
        private readonly VideoPlayerControl _control;
        private readonly VideoPlayer _player;

        /// <summary>
        /// Load replaces DependencyInjection.Container, so no registrations carry over from an
        /// earlier test, and Start is sent as a message because adding a component runs only Awake.
        /// </summary>
        public VideoPlayerControlTests() {
            DependencyInjection.Load(typeof(VideoPlayerControlInfo).Assembly);
            _container = DependencyInjection.Container;
            _control = (VideoPlayerControl)Factory().Create();
            _control.gameObject.SendMessage("Start");
            _player = _control.UiVideoPlayer;
        }

        /// <summary>
        /// This is the same key that the example program uses to create the control.
        /// </summary>
        private IControlFactory Factory() => _container.ResolveKeyed<IControlFactory>(VideoPlayerControlInfo.ControlType);

        [Fact]
        public void CatalogEntryDescribesTheControl() {
            var info = _container.ResolveKeyed<IControlInfo>("VideoPlayerControlInfo");
            // Comparing tuples checks all five catalog values in one assertion; GetThumbnail names
            // the texture after the key it was given, so the texture's name shows which key was
            // loaded.
            Assert.Equal(("VideoPlayerControl", "视频", "视频", "VideoPlayer", "VideoControl"), (info.Type, info.ControlName, info.Tooltip, info.Thumbnail, info.ThumbnailTexture.name));
            var catalog = info.GetType().GetCustomAttribute<ControlCatalogAttribute>();
            Assert.Equal((ControlCatalogAttribute.CatalogType.AudioVideo, ControlCatalogAttribute.ControlType.AudioVideo), (catalog.Type, catalog.controlType));
        }

        [Fact]
        public void CreateMountsEveryPartAndMarksInnerPartsInternal() {
            var c = _control;
            var p = _player;
            // Both arrays list the parts in the same order, so the assertion below pairs each
            // player part with the control meant to be mounted on its object.
            var parts = new Component[] { p.TopArea, p.Title, p.BtnClose, p.LoadingGif, p.BtnPlayMid, p.PlayProgress, p.BottomArea, p.BtnPlay, p.BtnPause, p.BtnNext, p.CurrTime, p.Sep, p.TotalTime, p.VolumeComponent, p.BtnFullScreen, p.BtnExitFullScreen };
            var mounted = new Control[] { c.TopControl, c.TitleControl, c.BtnCloseControl, c.LoadingGif, c.BtnPlayMidControl, c.ProgressControl, c.BottomControl, c.BtnPlayControl, c.BtnPauseControl, c.BtnNextControl, c.CurrTimeControl, c.SepControl, c.TotalTimeControl, c.VolumeControl, c.BtnFullScreenControl, c.BtnExitFullScreenControl };
            Assert.All(mounted, Assert.NotNull);
            // GetComponent returns the first Control on each part's object, so the mounted control
            // must be the first one added there.
            Assert.Equal(mounted, parts.Select(part => part.GetComponent<Control>()));

            var buttons = new[] { c.BtnCloseControl, c.BtnPlayMidControl, c.BtnPlayControl, c.BtnPauseControl, c.BtnNextControl, c.BtnFullScreenControl, c.BtnExitFullScreenControl };
            // Each button's text control, the loading image, the progress bar and the volume
            // control are expected to be marked internal, while the bars, title, times and
            // separator are not.
            var inner = buttons.Select(button => (Control)button.TextControl).Concat(new Control[] { c.LoadingGif, c.ProgressControl, c.VolumeControl });
            Assert.All(inner, part => Assert.True(part.IsInternalControl));
            var outer = new Control[] { c.TitleControl, c.CurrTimeControl, c.SepControl, c.TotalTimeControl, c.TopControl, c.BottomControl };
            Assert.All(outer, part => Assert.False(part.IsInternalControl));

            // A null root must be rejected with ArgumentNullException from Mount itself.
            Assert.Throws<ArgumentNullException>(() => Factory().Mount(null));
        }

        [Fact]
        public void StartShowsTheLoadingSequence() {
            Assert.Equal(ImageType.SequenceImage, _control.LoadingGif.ImageType);
            // The exact sequence id has to be in place once the constructor's Start message has
            // run.
            Assert.Equal("afb14438-3f54-4fd5-8756-c0a439a0bfe8", _control.LoadingGif.SquenceSprites.Id);
        }

        [Fact]
        public void LocalAssetReachesThePlayerUntilUnloaded() {
            var reported = new List<PlayStaus>();
            // The handler added here runs after the player's own one, so the list gets every
            // status in the order it was reported.
            _player.PlayerProxy.OnPlayStausValueChanged += reported.Add;
            _control.VideoResource.Apply(VideoFile);
            Assert.Equal(VideoFile, _player.FilePath);
            // Loaded comes from the player's FilePath setter for a non-empty path, so the Loading
            // before it has to be reported by the control while the asset starts applying.
            Assert.Equal(new[] { PlayStaus.Loading, PlayStaus.Loaded }, reported);

            _control.VideoResource.Unload();
            // Unloading runs the unapply callback, which is expected to empty FilePath and report
            // Unload.
            Assert.Equal((string.Empty, PlayStaus.Unload), (_player.FilePath, _player.PlayStaus));

            _control.VideoResource.Apply(VideoFile + ".missing");
            // For a path with no file behind it the asset is not valid and its LocalPath throws,
            // and the control is expected to report Failed instead.
            Assert.Equal(PlayStaus.Failed, _player.PlayStaus);
        }

        [Fact]
        public void StreamingAddressReachesThePlayerOnlyInStreamingMode() {
            _control.Path = Address;
            // Before the source type is switched, setting an address changes neither the control's
            // Path nor the player.
            Assert.Equal((string.Empty, string.Empty), (_control.Path, _player.FilePath));

            var reported = new List<PlayStaus>();
            _player.PlayerProxy.OnPlayStausValueChanged += reported.Add;
            _control.VideoSourceType = VideoSourceType.Streaming;
            _control.Path = Address;
            Assert.Equal(Address, _player.FilePath);
            // Only the first status is checked; the player's own Loaded follows it.
            Assert.Equal(PlayStaus.Loading, reported.First());
        }

        [Fact]
        public void PlaybackCallsReachThePlayer() {
            _control.Play();
            Assert.Equal(PlayStaus.Playing, _player.PlayStaus);
            _control.Pause();
            Assert.Equal(PlayStaus.Paused, _player.PlayStaus);
            _control.Stop();
            Assert.Equal(PlayStaus.Stopped, _player.PlayStaus);
            _control.Seek(0.5f);
            Assert.Equal(0.5f, _player.Position);

#pragma warning disable CS0618
            // These members are obsolete, hence CS0618 is suppressed. Reading them through the
            // control gives the player's flags, yet after the control's setters run the test
            // expects both player flags to be false.
            _player.IsLoop = _player.IsAutoPlay = true;
            Assert.True(_control.IsLoop && _control.IsAutoPlay);
            _control.IsLoop = _control.IsAutoPlay = true;
#pragma warning restore CS0618
            Assert.False(_player.IsLoop || _player.IsAutoPlay);
        }

        [Fact]
        public void FullScreenGoesInAndOut() {
            _control.EnterFullScreen();
            Assert.True(_player.IsFullScreen);
            _control.ExitFullScreen();
            Assert.False(_player.IsFullScreen);

            var target = new RectTransform();
            _control.AttachTargetInFullScreen = target;
            // The fullscreen target goes through to the player unchanged.
            Assert.Same(target, _player.AttachTargetInFullScreen);
#pragma warning disable CS0618
            _control.FullScreenCanvas = new Canvas();
            // The obsolete canvas is expected to read null even right after it was set.
            Assert.Null(_control.FullScreenCanvas);
#pragma warning restore CS0618
        }

        [Fact]
        public void CloseButtonIsHiddenAndShown() {
            // The control hides and shows the close button by setting activeSelf on the object of
            // the player's BtnClose.
            _control.CloseButtonSetActive(false);
            Assert.False(_player.BtnClose.gameObject.activeSelf);
            _control.CloseButtonSetActive(true);
            Assert.True(_player.BtnClose.gameObject.activeSelf);
        }

        [Fact]
        public void SavingKeepsOnlyTheActiveSource() {
            _control.VideoResource.Apply(VideoFile);
            _control.VideoSourceType = VideoSourceType.Streaming;
            _control.OnSerialize();
            // With streaming active, saving unloads the local asset; Unload sets its path to null,
            // so IsValid turns false.
            Assert.False(_control.VideoResource.IsValid);
            _player.FilePath = "stale";
            _control.OnSerialize();
            // Saving in streaming mode with an empty Path writes that empty Path over whatever the
            // player held.
            Assert.Equal(string.Empty, _player.FilePath);
            _control.Path = Address;
            _control.OnSerialize();
            Assert.Equal(Address, _player.FilePath);

            _control.VideoSourceType = VideoSourceType.Local;
            _control.OnSerialize();
            // Going back to local, saving clears the streaming Path, and the player's path is
            // emptied with it.
            Assert.Equal((string.Empty, string.Empty), (_control.Path, _player.FilePath));
            _control.VideoResource.Apply(VideoFile);
            _control.OnSerialize();
            Assert.Equal(VideoFile, _player.FilePath);

            _control.VideoSourceType = (VideoSourceType)2;
            // A value outside the enum makes OnSerialize throw ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(_control.OnSerialize);
        }

        [Fact]
        public void PlayModeAutoPlaysALoadedAssetUntilTheControlIsDestroyed() {
            // Runtime is registered as a single instance, so this is the same object the control
            // subscribed to through IRuntime.
            var runtime = _container.Resolve<Runtime>();
            _player.IsAutoPlay = true;
            _control.VideoResource.Apply(VideoFile);
            runtime.Switch(RuntimeMode.EditMode);
            Assert.Equal(PlayStaus.Loaded, _player.PlayStaus);
            _player.PlayerProxy.OnPlayStausValueChanged(PlayStaus.Loading);
            runtime.Switch(RuntimeMode.PlayMode);
            // Edit mode starts nothing, and play mode plays only a loaded video: with Loading
            // forced through the proxy the status stays Loading.
            Assert.Equal(PlayStaus.Loading, _player.PlayStaus);

            _player.FilePath = VideoFile;
            runtime.Switch(RuntimeMode.PlayMode);
            // Setting FilePath reports Loaded, so this time the switch to play mode starts
            // playback.
            Assert.Equal(PlayStaus.Playing, _player.PlayStaus);

            _control.Stop();
            GameObject.Destroy(_control.gameObject);
            runtime.Switch(RuntimeMode.PlayMode);
            // Destroy sends OnDestroy; after it, a switch to play mode must leave the player
            // stopped.
            Assert.Equal(PlayStaus.Stopped, _player.PlayStaus);
        }

        [Fact]
        public void SkinSuiteSkinsEveryPart() {
            // The skin suite is registered under the control's type.
            var suite = (VideoPlayerSkinSuite)_container.ResolveKeyed<SkinSuiteBase>(typeof(VideoPlayerControl));
            foreach (var field in typeof(VideoPlayerSkinDefine).GetFields()) {
                // Filling each define field with its own name makes every asserted string name the
                // field it came from.
                field.SetValue(suite.Define, field.Name);
            }
            suite.Apply(_control.gameObject);

            var c = _control;
            Assert.Equal(("TopBg", "TopBg"), (c.TopControl.Sprite, c.BottomControl.Sprite));
            var buttons = new[] { c.BtnPlayMidControl, c.BtnPlayControl, c.BtnPauseControl, c.BtnNextControl, c.BtnCloseControl, c.BtnFullScreenControl, c.BtnExitFullScreenControl };
            // Each button is read as Normal, Pressed, Highlight, Disable: most buttons take
            // Highlight as their pressed image and Normal as their disabled one, while the close
            // button alone has a pressed image of its own.
            Assert.Equal(new[] {
                "BigPlayBtnNormal BigPlayBtnHighlight BigPlayBtnHighlight BigPlayBtnNormal",
                "PlayBtnNormal PlayBtnHighlight PlayBtnHighlight PlayBtnNormal",
                "PauseBtnNormal PauseBtnHighlight PauseBtnHighlight PauseBtnNormal",
                "NextBtnNormal NextBtnHighlight NextBtnHighlight NextBtnNormal",
                "BtnCloseNormal BtnClosePressed BtnCloseHighlight BtnCloseNormal",
                "FullScreenBtnNormal FullScreenBtnHighlight FullScreenBtnHighlight FullScreenBtnNormal",
                "LiteScreenBtnNormal LiteScreenBtnHighlight LiteScreenBtnHighlight LiteScreenBtnNormal",
            }, buttons.Select(button => $"{button.Skin.Normal} {button.Skin.Pressed} {button.Skin.Highlight} {button.Skin.Disable}"));
            // The progress bar and the volume control each get a skin of their own rather than one
            // taken from the define.
            Assert.IsType<PlayProgressSkin>(c.ProgressControl.Skin);
            Assert.IsType<VolumeControlSkin>(c.VolumeControl.Skin);
        }
    }
}
