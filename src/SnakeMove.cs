/*
 * Moves the player around circular tracks centred on the origin, keeping a ring number and an
 * angle in degrees. Each frame, Turn reads input first, then the angle advances, then Move places
 * and rotates the object. Space reverses direction, and the Up and Down arrows step between rings
 * 2 and 6. GameManager calls checkAngle before spawning a spike.
 */
using UnityEngine;

public class SnakeMove : MonoBehaviour
{
    public float speed = 5;
    private int ring;
    private float angle;
    public enum Direction
    {
        Clockwise,
        CounterClockwise,
    }

    private Direction dir;

    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        ring = 6;
        angle = 270;
        dir = Direction.Clockwise;
        
        Move();
    }

    // Update is called once per frame
    void Update()
    {
        
        Turn();
        switch (dir)
        {
            case Direction.Clockwise:
                // Turns linear speed into degrees for a circle of radius ring*0.5; with speed 5
                // and ring 6 this is 900/(3π), about 95.5 degrees per second.
                angle += Time.deltaTime * speed * 180 / (Mathf.PI * ring * 0.5f);
                break;
            case Direction.CounterClockwise:
                angle -= Time.deltaTime * speed * 180 / (Mathf.PI * ring * 0.5f);
                break;
        }
        
        Move();
    }

    void Move()
    {
        // The track radius is ring*0.5-0.25, so ring 6 gives 2.75 and ring 2 gives 0.75.
        transform.position = new Vector2(Mathf.Cos(Mathf.Deg2Rad * angle) * (ring * 0.5f - 0.25f), Mathf.Sin(Mathf.Deg2Rad * angle) * (ring * 0.5f - 0.25f));
        switch (dir)
        {
            case Direction.Clockwise:
                // Offsetting by 90 degrees aims the object along the tangent in its direction of
                // travel.
                transform.rotation = Quaternion.Euler(0, 0, angle + 90);
                break;
            case Direction.CounterClockwise:
                transform.rotation = Quaternion.Euler(0, 0, angle - 90);
                break;
        }
    }

    void Turn()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            switch (dir)
            {
                case Direction.Clockwise:
                    dir = Direction.CounterClockwise;
                    break;
                case Direction.CounterClockwise:
                    dir = Direction.Clockwise;
                    break;
            }
        }

        // Because of the else, only one ring step happens per frame.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (ring > 2)
            {
                ring--;
            }
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (ring < 6)
            {
                ring++;
            }
        }
    }

    public bool checkAngle(int a)
    {
        // DeltaAngle wraps the difference, so the ever-growing angle still compares correctly:
        // a=355 against 363 gives 8, which returns true.
        return Mathf.Abs(Mathf.DeltaAngle(a, angle)) < 10;
    }
}
