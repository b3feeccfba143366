/*
 * Slides the bowl back and forth along local x between about 10.6 and 14.6. Each frame it lerps
 * toward the current target, and the target flips once the bowl is within 0.5 of an end, since an
 * easing lerp slows near the target. reset places the bowl near the midpoint and disables the
 * component. OnEnable then heads it right again.
 */
using UnityEngine;

public class BowlScript : UnityEngine.MonoBehaviour
{
Vector3 _leftVector;
Vector3 _rightVector;
Vector3 _currPos;
Transform _myTransform;
Vector3 _target;

public float speed = 0.5f;

	// Use this for initialization
	void Awake () {
    	_myTransform = GetComponent<Transform>();
    	_rightVector = new Vector3(14.61893f, 3, -11.57f);
    	_leftVector = new Vector3(10.61893f, 3, -11.57f);
	}
    void OnEnable()
    {
        _currPos = _myTransform.localPosition;
        _target = _rightVector;
    }
	void Start () {
	
	}
	void Update () {
    	_currPos = Vector3.Lerp(_currPos,_target,Time.deltaTime*speed);
    	_myTransform.localPosition = _currPos;
    
    	if(_currPos.x + 0.5f > _rightVector.x)
    	{
        	_target = _leftVector;
    	}
    	else if(_currPos.x - 0.5f < _leftVector.x)
    	{
        	_target = _rightVector;
    	}
	}
    public void reset(){

       _myTransform.localPosition = new Vector3(12.61f,3,-11.58f);
       this.enabled = false;   
    }
}
