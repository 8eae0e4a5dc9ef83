/*
 * Adds nothing; it behaves as ClassTriger2 and shares its static count and flag.
 */
using UnityEngine;


public class Triger2 : ClassTriger2
{

}
