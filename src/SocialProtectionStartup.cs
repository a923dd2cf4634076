/*
 * Wires the module together in a fixed order. Start builds the shared managers, registers settings
 * and the menu tab, then builds the boundary manager, the avatar and grabbable boundary handlers
 * and the push-to-talk manager over those same instances, and starts them. Update ticks the
 * boundary before push-to-talk once per frame, and OnDestroy stops the three parts that Start
 * started. The public fields let the host reach the shared instances, but only after Start.
 */
using Meldator.Analytics;
using Meldator.Core;
using Meldator.Menus;
using Meldator.PersonalBoundary;
using Meldator.Settings;
using Meldator.SocialProtection.PushToTalk;
using UnityEngine;

namespace Meldator.SocialProtection
{
    /// <summary>
    /// Starts the module in the scene: creates its parts, registers its settings, adds its menu
    /// tab, ticks the boundary and push-to-talk each frame, and stops them.
    /// </summary>
    public class SocialProtectionStartup : MonoBehaviour
    {
        // Given by the scene.
        public Transform localPlayerHead;
        /// <summary>
        /// Read only in Start, so a change made after Start does not reach the managers already
        /// built.
        /// </summary>
        public int localPlayerActorNumber;

        /// <summary>
        /// These two ids form the key the page is registered and looked up under.
        /// </summary>
        public MenuSectionInfo settingsSectionInfo = new MenuSectionInfo { id = "settings" };
        public MenuSectionInfo socialProtectionSectionInfo = new MenuSectionInfo { id = "social_protection" };

        /// <summary>
        /// The social protection page: a row for the range and one for on and off.
        /// </summary>
        public MenuViewPrefab settingsSocialProtectionView = new MenuViewPrefab(() => new SocialProtectionSettingsMenuViewData
        {
            personalBoundaryRangeSetting = new SettingEntryData(),
            personalBoundaryEnabledSetting = new SettingEntryData()
        });

        /// <summary>
        /// These fields are null until Start assigns them.
        /// </summary>
        public SettingsManager settingsManager;
        public PersonalBoundrySettings personalBoundarySettings;
        public AvatarHandler avatarHandler;
        public GrabbableHandler grabbableHandler;
        public MuteManager muteManager;
        public CategoryViewController settingsViewController;
        public MenuContainerViewController menuContainerViewController;
        public HandMenuAnalytics tracking;
        public PushToTalkManager pushToTalkManager;

        /// <summary>
        /// Start creates these, and Update and OnDestroy use them, so Update or OnDestroy called
        /// before Start meets null references.
        /// </summary>
        private PersonalBoundaryManager personalBoundaryManager;
        private PersonalBoundaryAvatarsHandler personalBoundaryAvatarsHandler;
        private PersonalBoundaryGrabbableHandler personalBoundaryGrabbableHandler;

        public void Start()
        {
            settingsManager = new SettingsManager();
            personalBoundarySettings = new PersonalBoundrySettings();
            avatarHandler = new AvatarHandler();
            grabbableHandler = new GrabbableHandler();
            muteManager = new MuteManager(localPlayerActorNumber);
            settingsViewController = new CategoryViewController();
            menuContainerViewController = new MenuContainerViewController();
            tracking = new HandMenuAnalytics();

            var quickSetup = new SocialProtectionQuickSetup();
            // This runs before the GetSetting calls below. Those calls throw KeyNotFoundException
            // for a key not yet registered and InvalidCastException for a different value type.
            quickSetup.SetupPlayerPrefsSettings(settingsManager, personalBoundarySettings);
            // Off by default: the mic is open.
            var pushToTalkSetting = settingsManager.AddBoolSetting(SocialProtectionSettings.PushToTalkEnabledSettingsKey, defaultValue: false);
            // The tab gets the same settingsManager and tracking instance as the rest of the
            // module. The prefab builds new view data with two empty rows on each instantiation.
            quickSetup.AddSocialProtectionMenuTab(
                settingsViewController,
                menuContainerViewController,
                settingsManager,
                settingsSocialProtectionView,
                settingsSectionInfo,
                socialProtectionSectionInfo,
                tracking);

            // personalBoundarySettings is the same instance that was given to quickSetup, so
            // changes to its fields take effect on the next Tick.
            personalBoundaryManager = new PersonalBoundaryManager(personalBoundarySettings, localPlayerHead);
            personalBoundaryAvatarsHandler = new PersonalBoundaryAvatarsHandler(personalBoundaryManager, avatarHandler);
            personalBoundaryGrabbableHandler = new PersonalBoundaryGrabbableHandler(personalBoundaryManager, grabbableHandler);
            // It receives the push-to-talk Setting object itself, not a copy of its current value.
            pushToTalkManager = new PushToTalkManager(
                muteManager,
                pushToTalkSetting,
                new MeldatorXRControllerButtonHandler(),
                settingsManager.GetSetting<RGXR_Device>(SocialProtectionSettings.PushToTalkDeviceSettingsKey),
                settingsManager.GetSetting<RGXR_Device>(SocialProtectionSettings.PushToTalkAltDeviceSettingsKey),
                settingsManager.GetSetting<RGXR_Bool>(SocialProtectionSettings.PushToTalkButtonSettingsKey),
                localPlayerActorNumber);

            // The parts are started only after all of them exist.
            personalBoundaryAvatarsHandler.Start();
            personalBoundaryGrabbableHandler.Start();
            pushToTalkManager.Start();
        }

        public void Update()
        {
            // Within a frame the boundary is measured before push-to-talk ticks.
            personalBoundaryManager.Tick();
            pushToTalkManager.Tick();
        }

        /// <summary>
        /// The boundary manager has no stop of its own; it only runs when Update calls Tick.
        /// </summary>
        public void OnDestroy()
        {
            personalBoundaryAvatarsHandler.Stop();
            personalBoundaryGrabbableHandler.Stop();
            pushToTalkManager.Stop();
        }
    }
}
