// Stand-in for Unity's engine Android bridge (AndroidJavaClass/AndroidJavaObject): there is no Android, each call is logged.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string m_Name;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_Name = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Android call: " + m_Name + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T GetStatic<T>(string fieldName)
        {
            // No Java field is read: other types give default, unlike Unity's real value.
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(m_Name + "." + fieldName) : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
