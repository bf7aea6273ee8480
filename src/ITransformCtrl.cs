/// <summary>Marker of a transform control handle shown by FollowWorldObject.</summary>
public interface ITransformCtrl
{
}
