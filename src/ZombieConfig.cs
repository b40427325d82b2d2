/*
 * Data asset for one zombie type: name, health, speed, look.
 */
using UnityEngine;

public class ZombieConfig : ScriptableObject
{
    public new string name;
    public int health;
    public float moveSpeed;
    public Sprite sprite;
    public RuntimeAnimatorController animator;
}
