/*
 * Turns touch releases into shots. While the game is not over, each EasyTouch touch-up spawns an
 * item at the touched world point: a bullet from the LookAt pool, or a grenade through PoolBoss
 * when isBullet is false. It then turns this object to face the item and lowers the matching world
 * variable by one. A count of 0 sends OnNoAmmo or OnNoGrenade instead and spawns nothing. Start
 * sets bullet mode, so grenade mode needs isBullet cleared from outside.
 */
using com.ootii.Messages;
using DarkTonic.MasterAudio;
using DarkTonic.CoreGameKit;
using UnityEngine;
using HedgehogTeam.EasyTouch;
using Timers;
using PathologicalGames;

public class RotateListener : MonoBehaviour
{
    public GameObject player;
    public Transform poolboss;

    public float rotationOffsetX;
    public float rotationOffsetY;

    public bool isBullet;
    Vector3 pointToWorldPosition = new Vector3();
    private Vector2 touchPos = new Vector2();

    void OnEnable()
    {
        EasyTouch.On_TouchUp += On_TouchUp;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchUp -= On_TouchUp;
    }

    void OnDestroy()
    {
        EasyTouch.On_TouchUp -= On_TouchUp;
    }

    public void Start()
    {
        isBullet = true;
    }

    public void On_TouchUp(Gesture gesture)
    {
        if (LevelSettings.IsGameOver)
        {
            return;
        }

        if (isBullet)
        {
            int currentBullet = WorldVariableTracker.GetWorldVariable("PlayerBullets").CurrentIntValue;

            if (currentBullet == 0)
            {
                MessageDispatcher.SendMessage("OnNoAmmo");
                return;
            }

            touchPos.x = gesture.position.x;
            // Screen y is mirrored against the camera's pixel height here, and the resulting world
            // y is negated again in the spawn position below.
            touchPos.y = Camera.main.pixelHeight - gesture.position.y;
            pointToWorldPosition = Camera.main.ScreenToWorldPoint(new Vector3(touchPos.x, touchPos.y, 0));

            var bullet = PathologicalGames.PoolManager.Pools["LookAt"].Spawn("bullet", new Vector3(pointToWorldPosition.x, -pointToWorldPosition.y, 0), Quaternion.identity);
            transform.LookAt(bullet);
            // Only the bullet branch triggers the Shot animation; this throws if no child Animator
            // exists.
            GetComponentInChildren<Animator>().SetTrigger("Shot");

            WorldVariableTracker.GetWorldVariable("PlayerBullets").SetIntValueIfAllowed(currentBullet - 1);
        }
        else if (!isBullet)
        {
            int currentGrenade = WorldVariableTracker.GetWorldVariable("Grenade").CurrentIntValue;

            if (currentGrenade == 0)
            {
                MessageDispatcher.SendMessage("OnNoGrenade");
                return;
            }

            MasterAudio.FireCustomEvent("EtoSaInyo", transform);

            touchPos.x = gesture.position.x;
            touchPos.y = Camera.main.pixelHeight - gesture.position.y;
            pointToWorldPosition = Camera.main.ScreenToWorldPoint(new Vector3(touchPos.x, touchPos.y, 0));
            // Spawned with the poolboss transform as its parent.
            var grenade = PoolBoss.Spawn("grenade", new Vector3(pointToWorldPosition.x, -pointToWorldPosition.y, 0), Quaternion.identity, poolboss);
            transform.LookAt(grenade);

            WorldVariableTracker.GetWorldVariable("Grenade").SetIntValueIfAllowed(currentGrenade - 1);
        }

    }
}
