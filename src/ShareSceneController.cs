/*
 * Shares a fixed text through the ShareBunch instance when the scene starts.
 */
using UnityEngine;

public class ShareSceneController : MonoBehaviour 
{
	void Start()
	{
		ShareBunch.GetInstance().ShareText("I'm sharing the text");
	}
}
