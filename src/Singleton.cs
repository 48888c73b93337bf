/// <summary>
/// One T for the whole game, made on first use. It outlives scene loads.
/// </summary>
public static class Singleton<T> where T : new()
{
    public static readonly T Instance = new T();
}
