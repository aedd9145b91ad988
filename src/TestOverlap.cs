using UnityEngine;

public class TestOverlap : MonoBehaviour 
{
	public GameObject centerPos;
	private Collider[] targetObj;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetMouseButtonDown(2))
        {
            Debug.Log("123123123123");
            // Middle mouse button only; finds every collider whose bounds touch an 8-unit sphere
            // around centerPos, replacing the previous result array.
            targetObj = Physics.OverlapSphere(centerPos.transform.position, 8.0f);
            MyDebug.Log("targetObj's num is : " + targetObj.Length);
        }
	}
}
