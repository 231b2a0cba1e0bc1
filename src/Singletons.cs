/// <summary>
/// Singletons&lt;T&gt; lazily builds one T with new T() on first Instance access and returns it
/// afterwards.
/// </summary>
public class RegisterAble<KeyType, ValueType>
{
}
public class Singletons<T> where T : new() {
    private static T _instance;

   
    public static T Instance {
        get {
            if (_instance == null) {
                _instance = new T();
            }
            return _instance;
        }
    }
}
