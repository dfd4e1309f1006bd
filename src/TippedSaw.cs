/*
 * Moves the object around the play field's border without end, taking edgeTime seconds for each
 * side. It reads the corners once the play field is ready, subscribing to OnInited if needed, then
 * loops top-left, top-right, bottom-right, bottom-left, which is clockwise.
 */
using FMod;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class TippedSaw : MonoBehaviour
{
    [SerializeField]
    private float edgeTime;

    private Vector3 corner0;
    private Vector3 corner1;
    private Vector3 corner2;
    private Vector3 corner3;


    private PlayField playField;

    public void Awake()
    {
        playField = Entry.Instance.playField;
    }

    public void OnEnable()
    {
        if (playField.Inited)
        {
            GetCorners();
            StartCoroutine(MoveRound());
        }
        else
        {
            // Unsubscribed again in OnDisable, so the handler cannot start moving an object that
            // has been disabled.
            PlayField.OnInited += PlayField_OnInited;
        }
    }

    public void OnDisable()
    {
        PlayField.OnInited -= PlayField_OnInited;
    }

    private void PlayField_OnInited()
    {
        PlayField.OnInited -= PlayField_OnInited;
        GetCorners();
        StartCoroutine(MoveRound());
    }

    private void GetCorners()
    {
        Vector3 pos = playField.transform.position;
        float halfWidth = playField.HalftWidth;
        float halfHeight = playField.HalftHeight;
        corner0 = pos + new Vector3(-halfWidth, halfHeight, 0);
        corner1 = pos + new Vector3(halfWidth, halfHeight, 0);
        corner2 = pos + new Vector3(halfWidth, -halfHeight, 0);
        corner3 = pos + new Vector3(-halfWidth, -halfHeight, 0);
    }

    private IEnumerator MoveTo(Vector3 pos)
    {
        Vector3 startPos = transform.position;
        float t = 0;
        while(t < edgeTime)
        {
            t = Mathf.MoveTowards(t, edgeTime, Time.deltaTime);
            // Each side starts from wherever the object is, so a side of length 10 with an
            // edgeTime of 2 moves it 5 units per second.
            transform.position = Vector3.Lerp(startPos, pos, t / edgeTime);
            yield return null;
        }
    }

    private IEnumerator MoveRound()
    {
        // Snaps to the top-left corner before the first side, so every loop starts from the same
        // corner.
        transform.position = corner0;
        while (true)
        {
            yield return StartCoroutine(MoveTo(corner1));
            yield return StartCoroutine(MoveTo(corner2));
            yield return StartCoroutine(MoveTo(corner3));
            yield return StartCoroutine(MoveTo(corner0));
        }
    }
}
