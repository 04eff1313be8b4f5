/*
 * Acts as a clickable level marker on the main-menu map, named by its level number. It shows that
 * number, spins in place, and when enabled loads the scene "Level_" plus its name. SetCurrentLevel
 * marks it as next, passed or locked relative to the given level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Update also runs in the editor, so markers spin there too.
/// </summary>
[ExecuteInEditMode]
public class LevelObject : MonoBehaviour
{
  TextMesh textMesh;
  public float Speed;
  public GameObject Selection;
  public Sprite PassedLevel;
  public Color ColorDisabled;

  [SerializeField]
  bool isEnabled = false;
  MainMenuController mainMenuController;

  // Use this for initialization
  void Start ()
  {
    textMesh = GetComponentInChildren<TextMesh>();
    textMesh.text = gameObject.name;
    mainMenuController = FindObjectOfType<MainMenuController>();
	}
	
	// Update is called once per frame
	void Update ()
  {
    // Spins about z at Speed degrees per second.
    transform.Rotate(0, 0, 1 * Time.deltaTime * Speed);
  }

  void OnMouseDown()
  {
    if (isEnabled)
    {
      mainMenuController.ShowLoading();
      Camera.main.GetComponent<Transform>().position = Vector3.zero;
      Camera.main.enabled = false;
      PlayerPrefs.SetInt(Globals.CURRENT_LEVEL, int.Parse(gameObject.name));
      SceneManager.LoadSceneAsync("Level_" + gameObject.name);
    }
  }


  public bool SetCurrentLevel(int level)
  {

    // The object's name must parse as an int. With level 4, marker 5 becomes the selected next
    // level and returns true, marker 3 gets the PassedLevel sprite, and marker 7 is greyed out and
    // disabled.
    if (int.Parse(gameObject.name) - level == 1)
    {
      Selection.SetActive(true);
      isEnabled = true;
      Camera.main.GetComponent<CameraCentering>().Target = gameObject;
      Camera.main.GetComponent<CameraCentering>().Centering(false);
      return true;
    }

    if (level >= int.Parse(gameObject.name))
    {
      GetComponent<SpriteRenderer>().sprite = PassedLevel;
      isEnabled = true;
      Selection.SetActive(false);
    }

    if (int.Parse(gameObject.name) - level > 1)
    {
      isEnabled = false;
      GetComponent<SpriteRenderer>().color = ColorDisabled;
      Selection.SetActive(false);
    }
    return false;
  }
}
