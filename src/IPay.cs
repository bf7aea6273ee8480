using System;

/// <summary>
/// Payment calls of the top-up panels, fetched with GetComponent&lt;IPay&gt;() from the "NetworkManager"
/// object (PayPanel) or the "Stores" object (UserInfoPanel); both server components implement it.
/// </summary>
public interface IPay
{
    void OrderAdd(long goodsId, Action<SNBean> callback);

    void OrderPay(string snCode, int payType, Action<QRCodeBean> callback);

    void ClosePay();

    void GoodList(Action<GoodsBean> callback);
}
