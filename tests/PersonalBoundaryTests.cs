/*
 * Tests the personal boundary through the started module and through a bare manager. Items move
 * along the x axis from a head at the origin, and one Update runs before each check, so every
 * assertion sees the state after one tick. The test class is itself a boundary item whose counters
 * record the enter and exit calls in the bare test.
 */
using Meldator.Core;
using Meldator.PersonalBoundary;
using UnityEngine;
using Xunit;

namespace Meldator.SocialProtection.Tests
{
    public class PersonalBoundaryTests : ModuleTest, IPersonalBoundaryAware
    {
        /// <summary>
        /// The item starts 0.5 m out, inside the 1 m range used by the bare manager.
        /// </summary>
        private readonly Transform item = At(0.5f);
        private int enters;
        private int exits;

        /// <summary>
        /// Raises AvatarReady and runs one frame, so the avatar has been measured once before it is
        /// returned.
        /// </summary>
        private PlayerData Ready(float x)
        {
            var avatar = new PlayerData { avatarHead = At(x) };
            startup.avatarHandler.AvatarReady(avatar);
            startup.Update();
            return avatar;
        }

        /// <summary>
        /// Moves the existing Transform in place rather than replacing it, then runs one frame.
        /// </summary>
        private bool HiddenAfterFrameAt(PlayerData avatar, float x)
        {
            avatar.avatarHead.position = new Vector3(x, 0f, 0f);
            startup.Update();
            return startup.avatarHandler.IsHiddenLocally(avatar);
        }

        /// <summary>
        /// The three distances bracket the default range: 3 m and 1.5 m are expected outside it and
        /// 0.5 m inside.
        /// </summary>
        [Fact]
        public void AvatarIsHiddenWhileNearerThanTheRange()
        {
            startup.Start();
            var avatar = Ready(3f);
            Assert.False(startup.avatarHandler.IsHiddenLocally(avatar));
            Assert.True(HiddenAfterFrameAt(avatar, 0.5f));
            Assert.False(HiddenAfterFrameAt(avatar, 1.5f));
        }

        /// <summary>
        /// An end with no grab before it changes nothing. Two begins are undone by one end, and a
        /// later begin hides the cup again.
        /// </summary>
        [Fact]
        public void HeldObjectIsHiddenOnlyWhileAnotherPlayerHoldsItNear()
        {
            startup.Start();
            var cup = new GrabbableData { transform = At(0.5f) };
            startup.grabbableHandler.RegisterGrabbable(cup);
            cup.RemoteGrabEnd();
            startup.Update();
            Assert.False(startup.grabbableHandler.IsHiddenLocally(cup));
            var bob = new PlayerData();
            cup.RemoteGrabBegin(bob, RGXR_Device.RightTouch);
            startup.Update();
            Assert.True(startup.grabbableHandler.IsHiddenLocally(cup));
            cup.RemoteGrabEnd();
            startup.Update();
            Assert.False(startup.grabbableHandler.IsHiddenLocally(cup));
            cup.RemoteGrabBegin(bob, RGXR_Device.RightTouch);
            cup.RemoteGrabBegin(bob, RGXR_Device.RightTouch);
            cup.RemoteGrabEnd();
            startup.Update();
            Assert.False(startup.grabbableHandler.IsHiddenLocally(cup));
            cup.RemoteGrabBegin(bob, RGXR_Device.RightTouch);
            startup.Update();
            Assert.True(startup.grabbableHandler.IsHiddenLocally(cup));
        }

        /// <summary>
        /// A new range is not applied until the next frame, so the avatar stays hidden right after
        /// SetValue(0.4f). Then 0.5 is not below 0.4, because the manager compares with a strict
        /// less-than. Once the boundary is off, even an avatar at 0.2 m stays shown.
        /// </summary>
        [Fact]
        public void BoundaryFollowsItsSettingsFromTheNextFrame()
        {
            startup.Start();
            var avatar = Ready(0.5f);
            var range = startup.settingsManager.GetSetting<float>(SocialProtectionSettings.PersonalBoundaryRangeSettingsKey);
            range.SetValue(0.4f);
            Assert.True(startup.avatarHandler.IsHiddenLocally(avatar));
            Assert.False(HiddenAfterFrameAt(avatar, 0.5f));
            range.SetValue(1f);
            Assert.True(HiddenAfterFrameAt(avatar, 0.5f));
            startup.settingsManager.GetSetting<bool>(SocialProtectionSettings.PersonalBoundaryEnabledSettingsKey).SetValue(false);
            Assert.False(HiddenAfterFrameAt(avatar, 0.5f));
            Assert.False(startup.avatarHandler.IsHiddenLocally(Ready(0.2f)));
        }

        /// <summary>
        /// Removal untracks the avatar with no exit call, so it stays hidden at 5 m. When it is
        /// added again it enters anew at 0.5 m and leaves normally at 5 m.
        /// </summary>
        [Fact]
        public void RemovedAvatarIsNoLongerTrackedAndGetsNoExit()
        {
            startup.Start();
            var avatar = Ready(0.5f);
            startup.avatarHandler.AvatarReady(avatar);
            startup.avatarHandler.RemoveAvatar(avatar);
            Assert.True(HiddenAfterFrameAt(avatar, 5f));
            startup.avatarHandler.AvatarReady(avatar);
            Assert.True(HiddenAfterFrameAt(avatar, 0.5f));
            Assert.False(HiddenAfterFrameAt(avatar, 5f));
        }

        /// <summary>
        /// At 5 m the boundary withdraws only its own hide, and the "blocked" source keeps the
        /// avatar hidden. Showing under "blocked" takes effect at once, with no frame needed.
        /// </summary>
        [Fact]
        public void AnotherSourcesHideStaysWhenTheBoundaryShows()
        {
            startup.Start();
            var avatar = Ready(0.5f);
            startup.avatarHandler.HideLocally(avatar, "blocked");
            Assert.True(HiddenAfterFrameAt(avatar, 5f));
            startup.avatarHandler.ShowLocally(avatar, "blocked");
            Assert.False(startup.avatarHandler.IsHiddenLocally(avatar));
        }

        /// <summary>
        /// At 0.5 m the first Tick enters, because HashSet.Add returns true, and the second sends
        /// nothing. At 2 m the first Tick exits and the second sends nothing, so the total is (1,
        /// 1).
        /// </summary>
        [Fact]
        public void EnterAndExitAreSentOnceEach()
        {
            var manager = new PersonalBoundaryManager(new PersonalBoundrySettings { range = 1f, enabled = true }, At(0f));
            manager.AddItemEffectedByPersonalBoundaries(this);
            manager.Tick();
            manager.Tick();
            item.position = new Vector3(2f, 0f, 0f);
            manager.Tick();
            manager.Tick();
            Assert.Equal((1, 1), (enters, exits));
        }

        /// <summary>
        /// It returns the same Transform each time, so moving item.position is seen by the manager.
        /// </summary>
        Transform IPersonalBoundaryAware.GetTransform()
        {
            return item;
        }

        void IPersonalBoundaryAware.EnterPersonalBoundary()
        {
            enters++;
        }

        void IPersonalBoundaryAware.ExitPersonalBoundary()
        {
            exits++;
        }
    }
}
