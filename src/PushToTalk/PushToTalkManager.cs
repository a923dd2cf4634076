/*
 * Drives the local player's microphone mute from a push-to-talk setting. Tick polls the configured
 * button on two devices when push-to-talk is on and mutes unless one is held. When it is off, Tick
 * unmutes. A mute call is made only on a change, under MutedByManagerKey and without broadcast,
 * and listeners hear whether talking is active. A mute toggled by button press also turns
 * push-to-talk off when unmuting and back on when muting again, remembered through
 * pushToTalkWasEnabled. The constructor hooks the setting's callback, while Start and Stop hook
 * the button-press event.
 */
using Meldator.Core;
using Meldator.Settings;
using System.Collections.Generic;

namespace Meldator.SocialProtection.PushToTalk
{
    public class PushToTalkManager
    {
        public const string MutedByManagerKey = "MutedByManager";
        
        private readonly IMuteManager muteManager;
        private readonly Setting<bool> pushToTalkSetting;
        private readonly IControllerButtonHandler controllerButtonHandler;
        private readonly Setting<RGXR_Device> controllerDevice;
        private readonly Setting<RGXR_Device> controllerAltDevice;
        private readonly Setting<RGXR_Bool> controllerButton;
        private readonly int localPlayerActorNumber;

        /// <summary>
        /// Forces the first Tick to apply its state even if it equals wasMuted's default of false;
        /// for example, a first Tick with push-to-talk off still unmutes and notifies listeners.
        /// </summary>
        private bool hasSetAtLeastOnce;
        private bool wasMuted;

        /// <summary>
        /// True only while push-to-talk was turned off by unmuting from a button press and should
        /// return on the next mute.
        /// </summary>
        private bool pushToTalkWasEnabled;
        
        /// <summary>
        /// A HashSet, so adding the same listener twice registers it once; listeners must not add
        /// or remove listeners inside OnPushActiveStateChanged, since changing a HashSet while
        /// enumerating it throws.
        /// </summary>
        private HashSet<IPushToTalkEventListener> eventListeners;

        public PushToTalkManager(
            IMuteManager muteManager,
            Setting<bool> pushToTalkSetting,
            IControllerButtonHandler controllerButtonHandler,
            Setting<RGXR_Device> controllerDevice,
            Setting<RGXR_Device> controllerAltDevice,
            Setting<RGXR_Bool> controllerButton,
            int localPlayerActorNumber)
        {
            this.muteManager = muteManager;
            this.pushToTalkSetting = pushToTalkSetting;
            this.controllerButtonHandler = controllerButtonHandler;
            this.controllerDevice = controllerDevice;
            this.controllerAltDevice = controllerAltDevice;
            this.controllerButton = controllerButton;
            this.localPlayerActorNumber = localPlayerActorNumber;
            eventListeners = new HashSet<IPushToTalkEventListener>();

            pushToTalkWasEnabled = pushToTalkSetting.value;
            pushToTalkSetting.AddCallback(OnMuteStateChanged);
        }

        public void Start()
        {
            muteManager.onMuteStateChangedFromButtonPress += OnMuteStateChangedFromButtonPress;
        }

        public void Stop()
        {
            muteManager.onMuteStateChangedFromButtonPress -= OnMuteStateChangedFromButtonPress;
        }

        public void Tick()
        {
            if (pushToTalkSetting.value)
            {
                var isButtonPressed = controllerButtonHandler.IsButtonPressed(controllerDevice.value, controllerButton.value);
                // Either device counts, so with the defaults holding the button on the left or the
                // right controller opens the mic.
                isButtonPressed |= controllerButtonHandler.IsButtonPressed(controllerAltDevice.value, controllerButton.value);
                SetMuteIfStateChange(!isButtonPressed);
            }
            else
            {
                SetMuteIfStateChange(false);
            }
        }
        
        private void SetMuteIfStateChange(bool isMuted)
        {
            if (!hasSetAtLeastOnce || wasMuted != isMuted)
            {
                muteManager.SetPlayerMuted(localPlayerActorNumber, isMuted, MutedByManagerKey, broadcast: false);
                wasMuted = isMuted;

                foreach (var eventListener in eventListeners)
                {
                    // Listeners get the inverse of mute: true while the player can talk.
                    eventListener.OnPushActiveStateChanged(!isMuted);
                }
            }
            hasSetAtLeastOnce = true;
        }

        public void OnMuteStateChangedFromButtonPress(bool isMuted)
        {
            if (isMuted)
            {
                if (pushToTalkWasEnabled)
                {
                    // Reached when muting after an unmute had switched push-to-talk off; restores
                    // it and clears the pending flag.
                    pushToTalkSetting.SetValue(true);
                    pushToTalkWasEnabled = false;
                }
            }
            else
            {
                if (pushToTalkSetting.value)
                {
                    // Turns mic on and disables push to talk,
                    //  but record that it previously was enabled
                    pushToTalkSetting.SetValue(false);
                    // Set after SetValue: OnMuteStateChanged, registered as this setting's
                    // callback, clears the flag, so if it runs inside SetValue it would otherwise
                    // undo this.
                    pushToTalkWasEnabled = true;
                }
            }
        }

        /// <summary>
        /// Runs on every change of the push-to-talk setting; the argument is the new setting value.
        /// It clears the pending restore, so changing the setting directly cancels it.
        /// </summary>
        public void OnMuteStateChanged(bool pushToTalkEnabled)
        {
            muteManager.SetMuteStateFromPushToTalkSetting(pushToTalkEnabled, MutedByManagerKey);
            pushToTalkWasEnabled = false;
        }

        public void AddEventListener(IPushToTalkEventListener eventListener)
        {
            eventListeners.Add(eventListener);
        }

        public void RemoveEventListener(IPushToTalkEventListener eventListener)
        {
            eventListeners.Remove(eventListener);
        }
    }
}
