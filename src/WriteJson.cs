using UnityEngine;

public class WriteJson : MonoBehaviour
{
    /// <summary>
    /// Points at JsonPerson.json in the Resources folder under Application.dataPath.
    /// </summary>
    string filePath;

    // Start is called before the first frame update
    void Start()
    {
        filePath = Application.dataPath + "/Resources/JsonPerson.json";
    }

}
