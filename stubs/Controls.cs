// Stand-ins for the host's own controls that the player's parts are mounted as, their factories,
// registered under the keys that VideoPlayerControlFactory asks for, and their skins. Each skin
// leaves what it applied on its control.
using Autofac;
using Common._3dpControl;
using UICommon._3dpControl;
using UnityEngine;

namespace UICommon._3dpControl {
    public class ControlFactory<T> : IControlFactory where T : Control, new() {
        public IControl Create() => Mount(new GameObject(typeof(T).Name));

        public virtual IControl Mount(GameObject root) => root.AddComponent<T>();
    }
}

namespace UnityText {
    public class UnityText : Control {
    }

    [Register(typeof(IControlFactory), "UnityText")]
    public class UnityTextFactory : ControlFactory<UnityText> {
    }
}

namespace UnityImage {
    public class UnityImage : Control {
        public string Sprite;
    }

    [Register(typeof(IControlFactory), "UnityImage")]
    public class UnityImageFactory : ControlFactory<UnityImage> {
    }

    public class UnityImageSkinSuite : SkinSuiteBase {
        public string AssetName;

        protected override void OnApply(GameObject target) => target.GetComponent<UnityImage>().Sprite = AssetName;
    }
}

namespace UnityButton {
    public class UnityButton : Control {
        public UnityText.UnityText TextControl;
        public ButtonSkinDefine Skin;
    }

    /// <summary>
    /// Mounts the button with its text on an object of its own.
    /// </summary>
    [Register(typeof(IControlFactory), "UnityButton")]
    public class UnityButtonFactory : ControlFactory<UnityButton> {
        public override IControl Mount(GameObject root) {
            var button = (UnityButton)base.Mount(root);
            button.TextControl = (UnityText.UnityText)new UnityText.UnityTextFactory().Create();
            return button;
        }
    }

    public class ButtonSkinDefine {
        public string Normal;
        public string Pressed;
        public string Highlight;
        public string Disable;
    }

    /// <summary>
    /// Copies the define onto the button, so refilling the define later changes nothing applied.
    /// </summary>
    public class UnityButtonSkinSuite : SkinSuiteBase {
        public ButtonSkinDefine ButtonSkinDefine;

        protected override void OnApply(GameObject target) {
            target.GetComponent<UnityButton>().Skin = new ButtonSkinDefine {
                Normal = ButtonSkinDefine.Normal,
                Pressed = ButtonSkinDefine.Pressed,
                Highlight = ButtonSkinDefine.Highlight,
                Disable = ButtonSkinDefine.Disable
            };
        }
    }
}

namespace ImageControl {
    public enum ImageType { Simple, SequenceImage }

    public class SequenceSprites {
        public string Id;

        public void Apply(string id) => Id = id;
    }

    public class ImageControl : Control {
        public ImageType ImageType;
        public readonly SequenceSprites SquenceSprites = new SequenceSprites();
    }

    [Register(typeof(IControlFactory), "ImageControl")]
    public class ImageControlFactory : ControlFactory<ImageControl> {
    }
}

namespace PlayProgressControl {
    public class PlayProgressControl : Control {
        public SkinSuiteBase Skin;
    }

    [Register(typeof(IControlFactory), "PlayProgressControl")]
    public class PlayProgressControlFactory : ControlFactory<PlayProgressControl> {
    }

    public class PlayProgressSkin : SkinSuiteBase {
        protected override void OnApply(GameObject target) => target.GetComponent<PlayProgressControl>().Skin = this;
    }
}

namespace VolumeControl {
    public class VolumeControl : Control {
        public SkinSuiteBase Skin;
    }

    [Register(typeof(IControlFactory), "VolumeControl")]
    public class VolumeControlFactory : ControlFactory<VolumeControl> {
    }

    public class VolumeControlSkin : SkinSuiteBase {
        protected override void OnApply(GameObject target) => target.GetComponent<VolumeControl>().Skin = this;
    }
}
