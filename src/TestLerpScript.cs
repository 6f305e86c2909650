/*
 * Slides this object 8 units along world x from where it stood at Awake, linearly over lerpTime /
 * speed seconds (0.5 s here), then holds it there.
 */
using UnityEngine;

public class TestLerpScript : MonoBehaviour {

    float lerpTime = 1f;
    float currentLerpTime;
    float speed = 2f;

    Vector3 startPos;
    Vector3 endPos;

    float moveDistance = 8;

    private void Awake()
    {
        startPos = gameObject.transform.position;
        endPos = startPos + new Vector3(moveDistance, 0, 0);
    }

    void Start () {
     
	}
	
	// Update is called once per frame
	void Update () {
        currentLerpTime += Time.deltaTime * speed;

        // Capping keeps perc at 1, so the object rests at endPos.
        if (currentLerpTime > lerpTime)
        {
            currentLerpTime = lerpTime;
        }

        float perc = currentLerpTime / lerpTime;
        transform.position = Vector3.Lerp(startPos, endPos, perc);
    }
}
