/*
 * Loads a scene by its build index and can be wired to UI button events.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Navigator : MonoBehaviour {

	public void NavigateTo(int  level) {
		
		SceneManager.LoadScene(level);
	}
}
