/*
 * Plays a random bomb animation and waits for it to finish. For goodBomb it also spawns a copy of
 * the path mover. It then restarts the coroutine, so the loop runs for the object's life.
 */
using UnityEngine;

public class WulkanLavaShooter : MonoBehaviour {
    public GameObject[] bombs;
    public GameObject goodBomb;

    public CurvePathMover moverOrginal;
    public CurvePaths startPath;

    private void Start() {
        StartCoroutine("BombShoot");
    }


    System.Collections.IEnumerator BombShoot(){
        // Random.Range with ints excludes the upper bound, so any bomb index can be picked.
        int bb = Random.Range(0, bombs.Length);
        GameObject bmb = bombs[bb];
        bmb.GetComponent<Animation>().Play();
        while (bmb.GetComponent<Animation>().isPlaying) {
            yield return 0;
        }
        if (bmb == goodBomb) {
            var mvr = Instantiate(moverOrginal);
            mvr.curvePaths.Add(startPath);
        }

        StartCoroutine("BombShoot");
        yield return 0;
    }

}
