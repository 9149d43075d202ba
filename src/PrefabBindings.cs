using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Button targets that forward to GameMenu from prefab instances.
/// </summary>
public class PrefabBindings : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SelectCreate()
    {
        GameMenu.Instance.MenuPuzzleSelectCreate();
    }

    public void SelectNew()
    {
        GameMenu.Instance.MenuPuzzleCreateNew();
    }
}
