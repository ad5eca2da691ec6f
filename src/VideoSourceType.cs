/*
 * Chooses where VideoPlayerControl gets its video: a local asset or a streaming path.
 */
namespace VideoPlayerControl {
    [System.Serializable]
    public enum VideoSourceType {
        Local = 0,
        Streaming = 1,
    }
}
