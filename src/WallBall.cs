/*
 * A Ball subclass that adds no members of its own.
 */
using UnityEngine;
using UnityEngine.Serialization;


public class WallBall : Ball
{

}
