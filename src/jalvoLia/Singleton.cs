/*
 * Gives each class T one shared instance, built once by the static constructor through Activator
 * with non-public access, so T may keep its constructor private.
 */
using System;

namespace jalvoLia
{
    public class Singleton<T> where T : class
    {

        private static readonly T instance;

        static Singleton()
        {
            instance = (T)Activator.CreateInstance(typeof(T), true);
        }

        public Singleton()
        {

        }

        public static T Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
