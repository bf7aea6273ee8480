/// <summary>
/// Wallet info view that adds no members to BaseInfoView.
/// </summary>
public class WalletInfoView : BaseInfoView
{

}
