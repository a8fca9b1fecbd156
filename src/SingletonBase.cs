/// <summary>
/// 普通类的单例, 第一次用时创建
/// </summary>
public class SingletonBase<T> where T : class, new()
{
    static T _instance;

    public static T Instance
    {
        get
        {
            // The first access builds T with its parameterless constructor, and later accesses
            // return that same object.
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
