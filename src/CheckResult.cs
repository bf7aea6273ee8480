/// <summary>Outcome of a check (network state, account or password format) with a message for the user.</summary>
public struct CheckResult
{
    public bool isSuccess;
    public string info;
}
