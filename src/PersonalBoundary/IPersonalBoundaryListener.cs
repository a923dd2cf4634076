namespace Meldator.PersonalBoundary
{
    /// <summary>
    /// Acts on the items of one kind that enter or leave the personal boundary.
    /// </summary>
    public interface IPersonalBoundaryListener<T>
    {
        void EnterPersonalBoundary(T item);
        void ExitPersonalBoundary(T item);
    }
}
