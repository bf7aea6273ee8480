/// <summary>
/// Hands storyboard resets from the project tree to the storyboard grid (RefreshStoryboard).
/// </summary>
public class ShotMediator
{
    private static ShotMediator instance;

    public static ShotMediator getInstance()
    {
        return instance ?? (instance = new ShotMediator());
    }

    public void ResetStoyboard()
    {
        RefreshStoryboard.Instance.LoadData();
    }

    public void ResetSceneData(long projectId, int sceneId)
    {
        RefreshStoryboard.Instance.LoadSceneData(projectId, sceneId);
    }
}
