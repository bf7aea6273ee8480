/// <summary>
/// Adds a stored integer in Do and subtracts it in Undo, so Undo(Do(x)) returns x; the amount
/// defaults to zero and can be replaced through Value.
/// </summary>
public class AddIntCommand : ICommand<int>
{

    private int _value;
    public AddIntCommand()
    {
        _value = 0;
    }

    public AddIntCommand(int value)
    {
        _value = value;
    }

    public int Value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
        }
    }

    public int Do(int input)
    {
        return input + _value;
    }

    public int Undo(int input)
    {
        return input - _value;
    }
}
