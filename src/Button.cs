/*
 * Exposes the engine's _Button type under a global-namespace name and adds no members of its own.
 */
using UnityEngine;

public class Button : IxlaVel.Gaming.Engine._Button 
{

}
