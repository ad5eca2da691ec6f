// Stand-in for the host's video player component and the creator of its hierarchy. It decodes
// nothing: each call only leaves the state that a playing player would report.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace OwnBuilt.UI {
    public enum PlayStaus { Unload, Loading, Loaded, Playing, Paused, Stopped, Failed }

    public class PlayerProxy {
        public UnityAction<PlayStaus> OnPlayStausValueChanged;
    }

    public class VideoPlayer : MonoBehaviour {
        public RectTransform TopArea;
        public RectTransform Title;
        public RectTransform BtnClose;
        public RectTransform LoadingGif;
        public RectTransform BtnPlayMid;
        public RectTransform PlayProgress;
        public RectTransform BottomArea;
        public RectTransform BtnPlay;
        public RectTransform BtnPause;
        public RectTransform BtnNext;
        public RectTransform CurrTime;
        public RectTransform Sep;
        public RectTransform TotalTime;
        public RectTransform VolumeComponent;
        public RectTransform BtnFullScreen;
        public RectTransform BtnExitFullScreen;
        public readonly PlayerProxy PlayerProxy = new PlayerProxy();
        public bool IsLoop;
        public bool IsAutoPlay;
        public bool IsFullScreen;
        public float Position;
        private string _filePath = string.Empty;

        public VideoPlayer() {
            PlayerProxy.OnPlayStausValueChanged += status => PlayStaus = status;
        }

        public PlayStaus PlayStaus { get; private set; }
        public RectTransform AttachTargetInFullScreen { get; set; }

        /// <summary>
        /// A non-empty path is reported loaded at once, as nothing is decoded.
        /// </summary>
        public string FilePath {
            get => _filePath;
            set {
                _filePath = value;
                if (!string.IsNullOrEmpty(value)) {
                    Report(PlayStaus.Loaded);
                }
            }
        }

        public void Play() => Report(PlayStaus.Playing);
        public void Pause() => Report(PlayStaus.Paused);
        public void Stop() => Report(PlayStaus.Stopped);
        public void Seek(float value) => Position = value;
        public void EnterFullScreen() => IsFullScreen = true;
        public void ExitFullScreen() => IsFullScreen = false;

        private void Report(PlayStaus status) => PlayerProxy.OnPlayStausValueChanged?.Invoke(status);
    }

    public class VideoPlayerCreator {
        /// <summary>
        /// Builds a root carrying a VideoPlayer, with each of its parts on an object of its own.
        /// </summary>
        public GameObject Create() {
            var player = new GameObject("VideoPlayer").AddComponent<VideoPlayer>();
            foreach (var part in typeof(VideoPlayer).GetFields().Where(field => field.FieldType == typeof(RectTransform))) {
                part.SetValue(player, new GameObject(part.Name).AddComponent<RectTransform>());
            }
            return player.gameObject;
        }
    }
}
