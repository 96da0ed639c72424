using UnityEngine;

public class CharacterController : MonoBehaviour
{
    public string characterName;
    
    public Transform graphics;
    public float speedX = 10;
    public float speedY = 10;
    public float heigh = 1;

    public GameEvent inIdlePosition;
    public GameEvent inExitPosition;

    private bool goingToIdle = false;
    private bool goingToExit = false;

    private Vector3 targetPosition;

    void Start()
    {
        targetPosition = transform.position;
    }

    void Update()
    {
        Move();
    }

    /// <summary>
    /// Also resets the target so Move does not walk the character back.
    /// </summary>
    public void SetPosition(Vector3 pos)
    {
        targetPosition = pos;
        transform.position = pos;
    }

    public void GoToIdlePosition(Vector3 pos)
    {
        targetPosition = pos;
        goingToExit = false;
        goingToIdle = true;
    }

    public void GoToExitPosition(Vector3 pos)
    {
        targetPosition = pos;
        goingToExit = true;
        goingToIdle = false;
    }

    /// <summary>
    /// Runs only while x is more than 0.5 units from the target's. X only ever grows, by speedX per
    /// second, so targets must lie to the right. Y is a sine bob unrelated to the target: with
    /// heigh 1 and speedY 10 it swings between -1 and 1 about 1.6 times a second.
    /// </summary>
    public void Move()
    {
        if(Mathf.Abs(transform.position.x - targetPosition.x) > 0.5f)
        {
            float xPos = transform.position.x + speedX * Time.deltaTime;

            float yPos = Mathf.Sin(Time.timeSinceLevelLoad * speedY) * heigh;

            transform.position = new Vector3(xPos, yPos, targetPosition.z);

            if(Mathf.Abs(transform.position.x - targetPosition.x) <= 0.5f)
            {
                // Clearing the flag means each trip raises its event exactly once.
                if(goingToIdle)
                {
                    inIdlePosition.Raise();
                    goingToIdle = false;
                }
                else if(goingToExit)
                {
                    inExitPosition.Raise();
                    goingToExit = false;
                }
            }
        }
    }
}
