/*
 * Adds nothing; it behaves as ClassTriger1 and shares its static fields.
 */
using UnityEngine;

public class Triger1 : ClassTriger1
{
    
}
