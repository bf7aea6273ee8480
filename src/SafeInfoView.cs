/// <summary>
/// Safe info view that adds no members to BaseInfoView.
/// </summary>
public class SafeInfoView : BaseInfoView
{

}
