/// <summary>A view that shows the signed-in user's profile and refreshes it on request.</summary>
public interface IUpdateUserData
{
    void UpdateUserData();
}
