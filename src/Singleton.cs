public abstract class Singleton<T> where T : Singleton<T>
{
    protected Singleton()
    {
    }
}
