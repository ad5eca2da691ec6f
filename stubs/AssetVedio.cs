// Stand-in for the host's asset database: a video asset reference whose id is the path of a file
// on this machine. Applying runs the start callback, then the apply callback; Unload runs the
// unapply callback for an applied asset.
using System;
using System.IO;
using UnityEngine;

namespace NAssetsDatabase {
    public class AssetVedio {
        private Action<AssetVedio> _onStartApply;
        private Action _onApply;
        private Action _onUnapply;
        private string _path;

        public bool IsValid => File.Exists(_path);
        public bool IsFlushed { get; private set; }
        public string LocalPath => IsValid ? _path : throw new FileNotFoundException($"Video file not found: {_path}");

        public void SetOnStartApplyCallback(Action<AssetVedio> callback) => _onStartApply = callback;

        public void SetApplyCallback(GameObject owner, Action onApply, Action onUnapply) {
            _onApply = onApply;
            _onUnapply = onUnapply;
        }

        /// <summary>
        /// Called by the host to apply the asset with the given id.
        /// </summary>
        public void Apply(string id) {
            _path = id;
            _onStartApply?.Invoke(this);
            IsFlushed = true;
            _onApply?.Invoke();
        }

        public void Unload() {
            if (IsFlushed) {
                _path = null;
                IsFlushed = false;
                _onUnapply?.Invoke();
            }
        }
    }
}
