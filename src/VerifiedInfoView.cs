/// <summary>
/// Verified info view that adds no members to BaseInfoView.
/// </summary>
public class VerifiedInfoView : BaseInfoView
{
}
