/// <summary>
/// Creates one shared T lazily on the first Instance access; the double-checked lock makes
/// concurrent first calls build a single object, and T needs a public parameterless constructor.
/// </summary>
public abstract class Singleton<T> where T:new()
{
    private static readonly object obj = new object ();
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                lock (obj)
                {
                    if (instance == null)
                        instance = new T();
                }
            }
            return instance;
        }
    }
}
