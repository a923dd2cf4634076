using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Meldator.SocialProtection.Tests
{
    /// <summary>
    /// Clears the stand-ins' static state; each test starts the module as the scene does, with the
    /// local player's head at the origin.
    /// </summary>
    public abstract class ModuleTest
    {
        protected readonly SocialProtectionStartup startup = new SocialProtectionStartup { localPlayerHead = At(0f), localPlayerActorNumber = 1 };

        protected ModuleTest()
        {
            PlayerPrefs.DeleteAll();
            MeldatorXR.ReleaseAll();
        }

        protected static Transform At(float x)
        {
            return new Transform { position = new Vector3(x, 0f, 0f) };
        }
    }
}
