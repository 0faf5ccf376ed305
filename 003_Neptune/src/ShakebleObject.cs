/*
 * Shakes this object's local position with random per-frame offsets after an optional delay, then
 * restores it, runs a callback and can remove the component. Setting the test flag makes Update
 * start a one-off sample shake.
 */
using UnityEngine;
using System.Collections;

public class ShakebleObject : MonoBehaviour
{
    public bool destroyOnFinish;
    public bool test;
    private Vector3 oldShake = new Vector3();
    
    public void StartShake(Vector3 _amount, float _time = 0.1f, float _delay = 0, System.Action _act = null){
        RsUtil.StartCoroutineSafe( this, update(_amount, _time, _delay, _act));
    }

    void Update()
    {
        if (test == true)
        {
            test = false;
            StartShake(Vector3.one, _delay: 0.5f, _act: () =>
            {
                LogHelper.Log( "AAAA!!!!" );
            });
        }
    }

    IEnumerator update(Vector3 _amount, float _time, float _delay, System.Action _act = null )
    {
        Vector3 oldShake = Vector3.zero;
        yield return new WaitForSeconds(_delay);
        while (_time > 0)
        {
            _time -= Time.deltaTime;
            float shakeX = Random.Range(-_amount.x, _amount.x);
            float shakeY = Random.Range(-_amount.y, _amount.y);
            float shakeZ = Random.Range(-_amount.z, _amount.z);
            Vector3 newShake = new Vector3(shakeX, shakeY, shakeZ);

            // Only the change from the previous offset is applied, so movement made by other code
            // in the meantime is kept, and overlapping shakes each undo just their own offset.
            this.transform.localPosition += (newShake - oldShake);

            oldShake = newShake;

            yield return null;
        }

        this.transform.localPosition -= oldShake;

        if ( _act != null)
        {
            _act();
        }

        if (destroyOnFinish)
        {
            // Destroying this removes only the component, not its GameObject.
            Destroy( this );
        }
    }
}
