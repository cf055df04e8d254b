/*
 * Moves a formation back and forth across the camera width and fills its child slots with enemies,
 * one slot per spawnDelay. A slot counts as taken while it has a child, so an enemy destroying
 * itself frees its slot. spawnCount is where the slot search starts. It goes back to zero once
 * every slot is empty, which starts a new wave.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {
    public GameObject enemyPrefab;
    public float width = 10f;
    public float height = 5f;
    public float speed = 5f;
    public float spawnDelay = 0.5f;

    private bool goLeft;
    private float xmin;
    private float xmax;
    private int spawnCount;

    public void OnDrawGizmos() {
        Gizmos.DrawWireCube(transform.position, new Vector3(width, height));
    }

	void Start () {
        float distance = transform.position.z - Camera.main.transform.position.z;
        Vector3 leftmost = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, distance));
        Vector3 rightmost = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, distance));
        // Keeps half the width from each view edge so the whole formation stays on screen. For
        // example, width 10 with edges at -8 and 8 gives xmin -3 and xmax 3.
        xmin = leftmost.x + width / 2;
        xmax = rightmost.x - width / 2;

        SpawnUntilFull();
	}

    // Create an enemy for each position transform
    void SpawnWave() {
        foreach (Transform child in transform) {
            GameObject member = Instantiate(enemyPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            member.transform.SetParent(child.transform, false);
        }
    }

    void SpawnUntilFull() {
        Transform freePosition = NextFreePosition();
        if (freePosition){
            GameObject member = Instantiate(enemyPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            // With worldPositionStays false the enemy sits at the slot's local origin and moves
            // with the formation.
            member.transform.SetParent(freePosition, false);
            spawnCount++;
        }
// Schedules itself again only while a slot from spawnCount on is still free, so filling stops
// after the last slot is taken.
if (NextFreePosition()){
            Invoke("SpawnUntilFull", spawnDelay);
        }
    }

    void Update() {
        // Move spawner controller, making sure the whole spawn area is within the camera view
        if (goLeft) {
            transform.position += Vector3.left * speed * Time.deltaTime;
        } else {
            transform.position += Vector3.right * speed * Time.deltaTime;
        }
        // The direction flips after the step that crosses a bound, so the position can pass xmin
        // or xmax by one frame's movement.
        if (transform.position.x <= xmin) {
            goLeft = false;
        } else if (transform.position.x >= xmax) {
            goLeft = true;
        }

        if (AllMembersDead()) {
            spawnCount = 0;
            SpawnUntilFull();
        }
    }

    Transform NextFreePosition() {
        // Searches child slots from spawnCount onward.
        if (spawnCount <= transform.childCount) {
            // Scans slots from spawnCount upward and returns the first empty one, or null when
            // none is left.
            for (int i = spawnCount; i != transform.childCount; i++)
            {
                if (transform.GetChild(i).childCount == 0)
                {
                    return transform.GetChild(i);
                }
            }
            return null;
        } else {
            return null;
        }
    }

    bool AllMembersDead() {
        foreach (Transform child in transform) {
            if (child.childCount > 0) {
                return false;
            }
        }
        return true;
    }
}
