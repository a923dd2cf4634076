// The engine's and the network's part: puts the start in the scene and plays frames in which other
// players come and go and grab an object, and the local player uses push-to-talk, the mute button
// and the menu; after each step it prints what the module did.
using Meldator.Core;
using Meldator.Settings;
using Meldator.SocialProtection;
using Meldator.SocialProtection.PushToTalk;
using System;
using UnityEngine;

namespace Meldator.Example
{
    public class Program : IPushToTalkEventListener
    {
        /// <summary>
        /// Program is itself the push-to-talk listener, so Main can register an instance and each
        /// change of push state prints under the step that caused it.
        /// </summary>
        private static readonly SocialProtectionStartup startup = new SocialProtectionStartup { localPlayerHead = At(0f), localPlayerActorNumber = 1 };
        private static readonly PlayerData alice = new PlayerData { avatarHead = At(3f) };
        private static readonly PlayerData bob = new PlayerData { avatarHead = At(4f) };
        /// <summary>
        /// The cup starts at bob's spot, 4 m out.
        /// </summary>
        private static readonly GrabbableData cup = new GrabbableData { transform = At(4f) };
        /// <summary>
        /// pushToTalk and rows are only filled in Main after Start, because the setting is
        /// registered and the menu page is created inside Start.
        /// </summary>
        private static Setting<bool> pushToTalk;
        private static SocialProtectionSettingsMenuViewData rows;

        public static void Main()
        {
            // Start must run first: the managers read on the next lines are assigned there and are
            // null before it.
            startup.Start();
            startup.pushToTalkManager.AddEventListener(new Program());
            // GetSetting casts the stored object to Setting<bool>, so the key must have been
            // registered as a bool in Start; an unregistered key throws KeyNotFoundException.
            pushToTalk = startup.settingsManager.GetSetting<bool>(SocialProtectionSettings.PushToTalkEnabledSettingsKey);
            // The page controller is looked up under the same section and subsection ids it was
            // registered with, and its ViewData gives the two rows whose labels Frame prints.
            rows = ((SocialProtectionSettingsMenuViewController)startup.menuContainerViewController
                .GetView(startup.settingsSectionInfo.id, startup.socialProtectionSectionInfo.id)).ViewData;
            // A frame with no change shows the state after one tick with no avatars or objects
            // tracked yet.
            Frame("first frame", () => { });
            Frame("alice joins 3 m away, bob 4 m away", () =>
            {
                startup.avatarHandler.AvatarReady(alice);
                startup.avatarHandler.AvatarReady(bob);
            });
            // A new Transform replaces alice's head; like every change here, it is only measured
            // in the Update that Frame runs after the action.
            Frame("alice comes within 0.5 m", () => alice.avatarHead = At(0.5f));
            Frame("alice goes back to 2 m", () => alice.avatarHead = At(2f));
            Frame("bob takes the cup 4 m away", () =>
            {
                startup.grabbableHandler.RegisterGrabbable(cup);
                cup.RemoteGrabBegin(bob, RGXR_Device.RightTouch);
            });
            Frame("bob brings the cup within 0.3 m", () => cup.transform = At(0.3f));
            // The method group is passed as the Action. The cup stays at 0.3 m, so this frame
            // shows the release while still close.
            Frame("bob lets go of the cup, still close", cup.RemoteGrabEnd);
            // SetValue stores true and runs every callback of the setting before this frame's
            // Update.
            Frame("push-to-talk turned on in its setting", () => pushToTalk.SetValue(true));
            // The pressed state stays in MeldatorXR until the matching release two steps later.
            Frame("left primary button held", () => MeldatorXR.SetDeviceBool(RGXR_Device.LeftTouch, RGXR_Bool.PrimaryButton, true));
            Frame("left primary button released", () => MeldatorXR.SetDeviceBool(RGXR_Device.LeftTouch, RGXR_Bool.PrimaryButton, false));
            // The press reads IsPlayerMuted(1) first. If another source already mutes player 1,
            // the press computes false and only removes the button's key, so the printed mic state
            // can stay muted.
            Frame("mute button pressed to unmute", startup.muteManager.PressMuteButton);
            // Again the outcome depends on the state before the press: unmuted gives a mute under
            // the button's key, while muted gives another unmute.
            Frame("mute button pressed to mute", startup.muteManager.PressMuteButton);
            Frame("right primary button held", () => MeldatorXR.SetDeviceBool(RGXR_Device.RightTouch, RGXR_Bool.PrimaryButton, true));
            // The row steps to the next value of its table, wrapping at the end, then stores it
            // and updates its label.
            Frame("range row stepped forward", rows.personalBoundaryRangeSetting.PressNextArrow);
            Frame("alice comes within 1.2 m", () => alice.avatarHead = At(1.2f));
            Frame("enabled row stepped", rows.personalBoundaryEnabledSetting.PressNextArrow);
            // The host calls OnDestroy itself, as it calls Start and Update.
            startup.OnDestroy();
        }

        public void OnPushActiveStateChanged(bool isPushActive)
        {
            Console.WriteLine($"  push-to-talk listener hears {isPushActive}");
        }

        /// <summary>
        /// For example, At(0.5f) against the head at At(0f) gives a distance of 0.5.
        /// </summary>
        private static Transform At(float x)
        {
            return new Transform { position = new Vector3(x, 1.6f, 0f) };
        }

        /// <summary>
        /// Each step prints its name, applies its change, runs exactly one Update and then prints,
        /// so every printed state is one tick after the change.
        /// </summary>
        private static void Frame(string step, Action act)
        {
            Console.WriteLine($"- {step}");
            act();
            startup.Update();
            // An item reads as hidden while any source hides it, and actor 1 is the local player
            // number given to startup.
            Console.WriteLine($"  hidden: alice {startup.avatarHandler.IsHiddenLocally(alice)}, bob {startup.avatarHandler.IsHiddenLocally(bob)},"
                + $" cup {startup.grabbableHandler.IsHiddenLocally(cup)}; mic muted {startup.muteManager.IsPlayerMuted(1)}, push-to-talk {pushToTalk.value};"
                + $" rows: range {rows.personalBoundaryRangeSetting.valueLabel}, enabled {rows.personalBoundaryEnabledSetting.valueLabel}");
        }
    }
}
