/*
 * Describes the video control to the control catalog in the AudioVideo group, with its type key,
 * thumbnail and display text.
 */
using Common;

namespace VideoPlayerControl {
    [Autofac.Register(typeof (IControlInfo),"VideoPlayerControlInfo")]
    [ControlCatalog(Type =  ControlCatalogAttribute.CatalogType.AudioVideo,controlType = ControlCatalogAttribute.ControlType.AudioVideo)]
    public class VideoPlayerControlInfo : IControlInfo {
        /// <summary>
        /// Used as the registration key by both VideoPlayerControl and VideoPlayerControlFactory.
        /// </summary>
        public const string ControlType = "VideoPlayerControl";

        public string Thumbnail {
            get { return "VideoPlayer"; }
        }

        public string Type {
            get { return ControlType; }
        }

        public UnityEngine.Texture2D ThumbnailTexture {
            // The thumbnail name is "VideoPlayer", but the texture is loaded under "VideoControl".
            get { return Common.ResourceLoader.GetThumbnail("VideoControl"); }
        }

        public string Tooltip {
            get { return "视频"; }
        }

        public string ControlName {
            get { return "视频"; }
        }
    }
}
