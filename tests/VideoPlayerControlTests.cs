using System;
using System.Linq;
using Autofac;
using Common._3dpControl;
using OwnBuilt.UI;
using UICommon._3dpControl;
using UnityEngine;
using VideoPlayerControl;
using Xunit;

namespace VideoPlayerControl.Tests {
    /// <summary>
    /// Each test gets a control as the host makes it: the container loaded with the plug-in, the
    /// control created by its registered factory, and Start run.
    /// </summary>
    public class VideoPlayerControlTests {
        private readonly IContainer _container;
        private readonly VideoPlayerControl _control;
        private readonly VideoPlayer _player;

        public VideoPlayerControlTests() {
            DependencyInjection.Load(typeof(VideoPlayerControlInfo).Assembly);
            _container = DependencyInjection.Container;
            _control = (VideoPlayerControl)Factory().Create();
            _control.gameObject.SendMessage("Start");
            _player = _control.UiVideoPlayer;
        }

        private IControlFactory Factory() => _container.ResolveKeyed<IControlFactory>(VideoPlayerControlInfo.ControlType);

        [Fact]
        public void CreateMountsEveryPartAndMarksInnerPartsInternal() {
            var c = _control;
            var p = _player;
            var parts = new Component[] { p.TopArea, p.Title, p.BtnClose, p.LoadingGif, p.BtnPlayMid, p.PlayProgress, p.BottomArea, p.BtnPlay, p.BtnPause, p.BtnNext, p.CurrTime, p.Sep, p.TotalTime, p.VolumeComponent, p.BtnFullScreen, p.BtnExitFullScreen };
            var mounted = new Control[] { c.TopControl, c.TitleControl, c.BtnCloseControl, c.LoadingGif, c.BtnPlayMidControl, c.ProgressControl, c.BottomControl, c.BtnPlayControl, c.BtnPauseControl, c.BtnNextControl, c.CurrTimeControl, c.SepControl, c.TotalTimeControl, c.VolumeControl, c.BtnFullScreenControl, c.BtnExitFullScreenControl };
            Assert.All(mounted, Assert.NotNull);
            Assert.Equal(mounted, parts.Select(part => part.GetComponent<Control>()));

            var buttons = new[] { c.BtnCloseControl, c.BtnPlayMidControl, c.BtnPlayControl, c.BtnPauseControl, c.BtnNextControl, c.BtnFullScreenControl, c.BtnExitFullScreenControl };
            var inner = buttons.Select(button => (Control)button.TextControl).Concat(new Control[] { c.LoadingGif, c.ProgressControl, c.VolumeControl });
            Assert.All(inner, part => Assert.True(part.IsInternalControl));
            var outer = new Control[] { c.TitleControl, c.CurrTimeControl, c.SepControl, c.TotalTimeControl, c.TopControl, c.BottomControl };
            Assert.All(outer, part => Assert.False(part.IsInternalControl));

            Assert.Throws<ArgumentNullException>(() => Factory().Mount(null));
        }
    }
}
