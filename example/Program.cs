// The host's part: loads the plug-in into the container, shows its catalog entry, then takes the
// control through its jobs: dotnet run --project example -- FILE [ADDRESS]
using System;
using System.Reflection;
using Autofac;
using Common;
using Common._3dpControl;
using UICommon._3dpControl;
using UnityEngine;
using VideoPlayerControl;

// Registers every type of the host and of the plug-in that carries a [Register] attribute, and
// builds the container that the keyed lookups below resolve from, so it has to run before
// Container is read.
DependencyInjection.Load(typeof(VideoPlayerControlInfo).Assembly);
var container = DependencyInjection.Container;
var info = container.ResolveKeyed<IControlInfo>("VideoPlayerControlInfo");
var catalog = info.GetType().GetCustomAttribute<ControlCatalogAttribute>();
Console.WriteLine($"{info.ControlName} ({info.Type}): tooltip {info.Tooltip}, thumbnail {info.Thumbnail} / {info.ThumbnailTexture.name}, catalog {catalog.Type}");

var control = (VideoPlayerControl.VideoPlayerControl)container.ResolveKeyed<IControlFactory>(VideoPlayerControlInfo.ControlType).Create();
var player = control.UiVideoPlayer;
void Show(string step) => Console.WriteLine($"{step}: FilePath '{player.FilePath}', PlayStaus {player.PlayStaus}");
Show("created");
// Adding a component runs only its Awake, so the control's start-up work runs only when the Start
// message is sent here.
control.gameObject.SendMessage("Start");
Show("started");
container.ResolveKeyed<SkinSuiteBase>(typeof(VideoPlayerControl.VideoPlayerControl)).Apply(control.gameObject);
Show("skin applied");
// The first argument is the path of a local file, which the asset takes as its id.
control.VideoResource.Apply(args[0]);
Show("local asset applied");
control.Play();
Show("played");
// A second argument switches the control to streaming and hands it the address.
if (args.Length > 1) {
    control.VideoSourceType = VideoSourceType.Streaming;
    control.Path = args[1];
    Show("streaming address set");
}
player.IsAutoPlay = true;
// Raising the runtime's change to play mode is what lets a player with auto-play on start playing.
container.Resolve<Runtime>().Switch(RuntimeMode.PlayMode);
Show("play mode, auto-play on");
control.OnSerialize();
Show("saved");
GameObject.Destroy(control.gameObject);
Show("destroyed");
