/*
 * Builds the control tree for a video player. Create makes a fresh VideoPlayer hierarchy and hands
 * its root to Mount. Mount adds VideoPlayerControl to the root, then, for each part of the
 * VideoPlayer, resolves the sub-control factory registered under that control type name and mounts
 * it, storing the result in the matching field. Button text, the loading image, the progress bar
 * and the volume control are marked internal, while images, the title and the time texts are not.
 */
using System;
using Autofac;
using Common._3dpControl;
using Tomato.Exceptions;
using UICommon.Editor;
using UICommon._3dpControl;
using UnityEngine;
using PlayProgressControl;
using VolumeControl;

namespace VideoPlayerControl {
    [Autofac.Register(typeof (IControlFactory), VideoPlayerControlInfo.ControlType)]
    public class VideoPlayerControlFactory  : IControlFactory
    {
        /// <summary>
        /// The creator builds the GameObject that has the VideoPlayer; Mount then attaches the
        /// controls to it.
        /// </summary>
        public IControl Create() {
            var creator = new OwnBuilt.UI.VideoPlayerCreator();
            var root = creator.Create();
            return Mount(root);
        }

        /// <summary>
        /// Expects the root to have a VideoPlayer component; a null root throws
        /// ArgumentNullException.
        /// </summary>
        public IControl Mount(GameObject root) {
            if (root == null) {
                throw new ArgumentNullException(nameof(root));
            }

            // Added before the children are mounted, so the control's OnAwake has already found
            // the player by the time the fields are filled.
            var control = root.AddComponentAndInitialize<VideoPlayerControl>();
            var player = root.GetComponent<OwnBuilt.UI.VideoPlayer>();
            control.TopControl = Mount(player.TopArea.gameObject, "UnityImage") as UnityImage.UnityImage;
            control.TitleControl = Mount(player.Title.gameObject, "UnityText") as UnityText.UnityText;
            control.BtnCloseControl = Mount(player.BtnClose.gameObject, "UnityButton") as UnityButton.UnityButton;
            // Only the button's inner text control is marked internal; the button itself stays a
            // normal control.
            control.BtnCloseControl.TextControl.IsInternalControl = true;
            // The loading image, progress bar and volume control are marked internal as whole
            // controls.
            control.LoadingGif = Mount(player.LoadingGif.gameObject, "ImageControl") as ImageControl.ImageControl;
            control.LoadingGif.IsInternalControl = true;
            control.BtnPlayMidControl = Mount(player.BtnPlayMid.gameObject, "UnityButton") as UnityButton.UnityButton;
            control.BtnPlayMidControl.TextControl.IsInternalControl = true;
            control.ProgressControl = Mount(player.PlayProgress.gameObject, "PlayProgressControl") as PlayProgressControl.PlayProgressControl;
            control.ProgressControl.IsInternalControl = true;
            control.BottomControl = Mount(player.BottomArea.gameObject, "UnityImage") as UnityImage.UnityImage;
            control.BtnPlayControl = Mount(player.BtnPlay.gameObject, "UnityButton") as UnityButton.UnityButton;
            control.BtnPlayControl.TextControl.IsInternalControl = true;
            control.BtnPauseControl = Mount(player.BtnPause.gameObject,  "UnityButton") as UnityButton.UnityButton;
            control.BtnPauseControl.TextControl.IsInternalControl = true;
            control.BtnNextControl = Mount(player.BtnNext.gameObject, "UnityButton") as UnityButton.UnityButton;
            control.BtnNextControl.TextControl.IsInternalControl = true;
            control.CurrTimeControl = Mount(player.CurrTime.gameObject, "UnityText") as UnityText.UnityText;
            control.SepControl = Mount(player.Sep.gameObject, "UnityText") as UnityText.UnityText;
            control.TotalTimeControl = Mount(player.TotalTime.gameObject, "UnityText") as UnityText.UnityText;
            control.VolumeControl = Mount(player.VolumeComponent.gameObject, "VolumeControl") as VolumeControl.VolumeControl;
            control.VolumeControl.IsInternalControl = true;
            control.BtnFullScreenControl = Mount(player.BtnFullScreen.gameObject, "UnityButton") as UnityButton.UnityButton;
            control.BtnFullScreenControl.TextControl.IsInternalControl = true;
            control.BtnExitFullScreenControl = Mount(player.BtnExitFullScreen.gameObject, "UnityButton") as UnityButton.UnityButton;
            control.BtnExitFullScreenControl.TextControl.IsInternalControl = true;
            return control;
        }
        
        /// <summary>
        /// Looks up the child factory in the container by its control type name, for example
        /// "UnityButton", and mounts the given child object with it.
        /// </summary>
        private IControl Mount(GameObject controlTemplate, string controlName) {
            var container = DependencyInjection.Container;
            var controlFactory = container.ResolveKeyed<IControlFactory>(controlName);
            // A null lookup is turned into NotFoundComponentException.
            if (controlFactory == null) {
                throw new NotFoundComponentException("controlFactory");
            }

            return controlFactory.Mount(controlTemplate);
        }
    }
}
