/*
 * Two seconds after start, sets every cube in cubes that has a parent and an x scale above 1 to a
 * uniform scale of 0.72; all other cubes are left as they are.
 */
using UnityEngine;
using System.Collections;

public class BibliotekaTest : MonoBehaviour {

    public GameObject[] cubes;
    bool isBiggerThanNormal;
	
    private IEnumerator  Start()
    {
        yield return new WaitForSeconds(2f);

        if (cubes.Length > 0)
        {
            for (int i = 0; i < cubes.Length; i++)
            {
                if (cubes[i].transform.parent != null)
                {
                    if (cubes[i].transform.localScale.x > 1)
                    {
                        cubes[i].transform.localScale = new Vector3(0.72f, 0.72f, 0.72f);
                    }
                }
            }
        }
    }
}
