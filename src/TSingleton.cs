/*
 * Lazily creates one shared instance of T for each closed type on the first Instance read, without
 * any locking.
 */
using System;

public class TSingleton<T>
   where T : new()
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            if (TSingleton<T>.mInstance == null)
            {
                // For a value type, default(T) is not null and is kept. For a reference type,
                // Activator.CreateInstance builds the instance.
                T Default = default(T);
                TSingleton<T>.mInstance = (Default != null ? Default : Activator.CreateInstance<T>());
            }
            return TSingleton<T>.mInstance;
        }
    }

}
