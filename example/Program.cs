// The engine's and the network's part: puts the start in the scene, plays frames in which other
// players come and go, grab an object, and the local player uses push-to-talk, the mute button and
// the menu, and prints what the module did after each step.
using Meldator.Core;
using Meldator.SocialProtection;
using Meldator.SocialProtection.PushToTalk;
using System;
using UnityEngine;

namespace Meldator.Example
{
    public class Program : IPushToTalkEventListener
    {
        private static readonly SocialProtectionStartup startup = new SocialProtectionStartup
        {
            localPlayerHead = new Transform { position = new Vector3(0f, 1.6f, 0f) },
            localPlayerActorNumber = 1
        };
        private static readonly PlayerData alice = Player(3f);
        private static readonly PlayerData bob = Player(4f);
        private static SocialProtectionSettingsMenuViewData rows;
        private static readonly GrabbableData cup = new GrabbableData { transform = new Transform { position = new Vector3(4f, 1f, 0f) } };

        public static void Main()
        {
            startup.Start();
            startup.pushToTalkManager.AddEventListener(new Program());
            rows = ((SocialProtectionSettingsMenuViewController)startup.menuContainerViewController
                .GetView(startup.settingsSectionInfo.id, startup.socialProtectionSectionInfo.id)).ViewData;
            var pushToTalk = startup.settingsManager.GetSetting<bool>(SocialProtectionSettings.PushToTalkEnabledSettingsKey);
            Frame("start, first frame", () => { });
            Frame("alice joins 3 m away, bob 4 m away", () =>
            {
                startup.avatarHandler.AvatarReady(alice);
                startup.avatarHandler.AvatarReady(bob);
            });
            Frame("alice comes within 0.5 m", () => alice.avatarHead.position = new Vector3(0.5f, 1.6f, 0f));
            Frame("alice goes back to 2 m", () => alice.avatarHead.position = new Vector3(2f, 1.6f, 0f));
            Frame("bob takes the cup 4 m away", () =>
            {
                startup.grabbableHandler.RegisterGrabbable(cup);
                cup.RemoteGrabBegin(bob, RGXR_Device.RightTouch);
            });
            Frame("bob brings the cup within 0.3 m", () => cup.transform.position = new Vector3(0.3f, 1.5f, 0f));
            Frame("bob lets go of the cup, still close", cup.RemoteGrabEnd);
            Frame("push-to-talk turned on in its setting", () => pushToTalk.SetValue(true));
            Frame("left primary button held", () => MeldatorXR.SetDeviceBool(RGXR_Device.LeftTouch, RGXR_Bool.PrimaryButton, true));
            Frame("left primary button released", () => MeldatorXR.SetDeviceBool(RGXR_Device.LeftTouch, RGXR_Bool.PrimaryButton, false));
            Frame("mute button pressed to unmute", startup.muteManager.PressMuteButton);
            Frame("mute button pressed to mute", startup.muteManager.PressMuteButton);
            Frame("right primary button held", () => MeldatorXR.SetDeviceBool(RGXR_Device.RightTouch, RGXR_Bool.PrimaryButton, true));
            Frame("range row stepped forward", rows.personalBoundaryRangeSetting.PressNextArrow);
            Frame("alice comes within 1.2 m", () => alice.avatarHead.position = new Vector3(1.2f, 1.6f, 0f));
            Frame("enabled row stepped", rows.personalBoundaryEnabledSetting.PressNextArrow);
            startup.avatarHandler.RemoveAvatar(alice);
            startup.OnDestroy();
        }

        public void OnPushActiveStateChanged(bool isPushActive)
        {
            Console.WriteLine($"  push-to-talk listener hears {isPushActive}");
        }

        private static PlayerData Player(float distance)
        {
            return new PlayerData { avatarHead = new Transform { position = new Vector3(distance, 1.6f, 0f) } };
        }

        private static void Frame(string step, Action act)
        {
            Console.WriteLine($"- {step}");
            act();
            startup.Update();
            var pushToTalk = startup.settingsManager.GetSetting<bool>(SocialProtectionSettings.PushToTalkEnabledSettingsKey).value;
            Console.WriteLine($"  hidden: alice {startup.avatarHandler.IsHiddenLocally(alice)}, bob {startup.avatarHandler.IsHiddenLocally(bob)},"
                + $" cup {startup.grabbableHandler.IsHiddenLocally(cup)}; mic muted {startup.muteManager.IsPlayerMuted(1)}, push-to-talk {pushToTalk};"
                + $" rows: range {rows.personalBoundaryRangeSetting.valueLabel}, enabled {rows.personalBoundaryEnabledSetting.valueLabel}");
        }
    }
}
