namespace Meldator.PersonalBoundary
{
    /// <summary>
    /// The personal boundary's range in meters, and whether it is on.
    /// </summary>
    public class PersonalBoundrySettings
    {
        public float range;
        public bool enabled;
    }
}
