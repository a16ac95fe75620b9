/*
 * Drives a medal display: a metal object plus three child star cubes with lights, each with an
 * Animator driven by a bool named Isrotate. Awake reads the star count and level from Globle,
 * lights that many stars and picks the metal material by level. starandmetal adds stars through
 * timed coroutines. Once the total passes three, it raises Lv, dims all stars, animates the metal
 * and swaps its material, then relights the stars left over beyond three. starandmetal never
 * writes starLv, so callers set it through setStarLv between calls.
 */
using UnityEngine;
using System.Collections;

public class test : MonoBehaviour
{
    private int starLv;//0-3
    private int changenumber;
    private int Lv;
    public Transform metal;
    private Transform[] cubes = new Transform[3];
    public Transform[] starLight = new Transform[3];
    /// <summary>
    /// Slot 0 animates the metal, and slots 1 to 3 animate the star cubes in child order.
    /// </summary>
    private Animator[] Isrotate = new Animator[4];
    public Material[] metals = new Material[6];
    public Material[] starColor = new Material[2];

    public test()
    {
    }

    private void Awake()
    {
        starLv = Globle.star;
        Debug.Log(starLv);
        
        Lv = Globle.lv;


        Isrotate[0] = metal.gameObject.GetComponent<Animator>();
        int a = 0;
        // Direct children fill cubes in hierarchy order, so the object needs three child
        // transforms, all starting dim.
        foreach (Transform star in transform) 
        { 
            cubes[a] = star;
            cubes[a].renderer.material = starColor[0];
            ++a;
        }
        starLight[0].gameObject.SetActive(false);
        starLight[1].gameObject.SetActive(false);
        starLight[2].gameObject.SetActive(false);
        // With starLv 2, stars 0 and 1 get their light and lit material.
        for(int a_ = 0; a_ < starLv; ++a_)
        {
            starLight[a_].gameObject.SetActive(true);      
            cubes[a_].renderer.material = starColor[1];
        }
        Isrotate[1] = cubes[0].gameObject.GetComponent<Animator>();
        Isrotate[2] = cubes[1].gameObject.GetComponent<Animator>();
        Isrotate[3] = cubes[2].gameObject.GetComponent<Animator>();
        // Lv indexes metals; ranks past the last material keep the last one.
        metal.renderer.material = metals[Mathf.Min(Lv, metals.Length - 1)];

        Isrotate[0].SetBool("Isrotate", false);
        Isrotate[1].SetBool("Isrotate", false);
        Isrotate[2].SetBool("Isrotate", false);
        Isrotate[3].SetBool("Isrotate", false);
    }

    // Update is called once per frame
    void Update () {

	}

    public void starandmetal(int number)
    {

        Debug.Log(starLv);
        changenumber = number;

        // Sums 1 to 3 only light new stars. For example, starLv 1 plus 1 gives case 2, which
        // lights the second star after 0.5 s and leaves the first as Awake set it. Sums of 0 or
        // less only clear the metal's Isrotate flag.
        if (starLv + changenumber < 4 && starLv + changenumber > 0)
        {

            switch (starLv + changenumber)
            {
                case 1:
                    cubes[0].renderer.material = starColor[1];
                    starLight[0].gameObject.SetActive(true);
                    Isrotate[1].SetBool("Isrotate", true);

                    StartCoroutine("star01stop");
                    break;

                case 2:
                    StartCoroutine("star02Wait");
                    break;

                case 3:
                    StartCoroutine("star02Wait");
                    StartCoroutine("star03Wait");
                    break;
            }
            Isrotate[0].SetBool("Isrotate", false);
            return;
        }

        // Overflow timeline for starLv 2 plus 3: stars two and three fill at 0.5 s and 1 s. The
        // metal animates at 1 s and gets the new Lv material at 1.75 s. All stars dim at 2 s, and
        // at 2.2 s waitAgain relights 5 minus 3, so two stars.
        if (starLv + changenumber > 3)
        {
            StartCoroutine("star02Wait");
            StartCoroutine("star03Wait");
            Lv++;
            StartCoroutine("wait");
            StartCoroutine("rotateplay");
            StartCoroutine("waitAgain");
            Isrotate[0].SetBool("Isrotate", false);
        }
        else
        { 
            Isrotate[0].SetBool("Isrotate", false);
        }
    }

    /// <summary>
    /// Both setters only store and return the value; the metal material follows Lv at the next
    /// metalTransfer.
    /// </summary>
    public int setStarLv(int starLv_)
    {
        starLv = starLv_;
        return starLv;
    }
    public int setLv(int Lv_)
    {
        Lv = Lv_;
        return Lv;
    }
    


    IEnumerator wait()
    {
        yield return new WaitForSeconds(2);
        Debug.Log("wait");
        foreach (Transform star in cubes)
        {
            star.renderer.material = starColor[0];
            starLight[1].gameObject.SetActive(false);
            starLight[2].gameObject.SetActive(false);
            starLight[0].gameObject.SetActive(false);
        }
    }
    IEnumerator waitAgain()
    {
        Debug.Log(Mathf.Lerp(0, 1, Time.time));
        yield return new WaitForSeconds(2.2f);
        Debug.Log("waitAgain");
            Debug.Log(starLv + changenumber - 3);
        // Sums above 6 match no case and leave every star dim.
        switch (starLv + changenumber - 3)
        {
            case 1:
            // Mathf.Lerp(0,1,Time.time) is Time.time clamped to 0..1, so after the first second of
            // play this blends fully to starColor[1].
            cubes[0].renderer.material.Lerp(starColor[0], starColor[1], Mathf.Lerp(0, 1, Time.time));
            starLight[0].gameObject.SetActive(true);
            Isrotate[1].SetBool("Isrotate", true);

            StartCoroutine("star01stop");
            break;

            case 2:
            cubes[0].renderer.material.Lerp(starColor[0], starColor[1], Mathf.Lerp(0, 1, Time.time));
            starLight[0].gameObject.SetActive(true);
            Isrotate[1].SetBool("Isrotate", true);

            StartCoroutine("star01stop");
            StartCoroutine("star02Wait");
            break;

            case 3:
            cubes[0].renderer.material.Lerp(starColor[0], starColor[1], Mathf.Lerp(0, 1, Time.time));
            starLight[0].gameObject.SetActive(true);
            Isrotate[1].SetBool("Isrotate", true);

            StartCoroutine("star01stop");
            StartCoroutine("star02Wait");
            StartCoroutine("star03Wait");
            break;
        }
        
    }
    IEnumerator rotateplay()
    {
        yield return new WaitForSeconds(1f);

            Isrotate[0].SetBool("Isrotate", true);
        StartCoroutine("metalTransfer");
    }

    /// <summary>
    /// One second after it starts, lights every star, sets Isrotate on the metal and all stars,
    /// then swaps the metal material.
    /// </summary>
    IEnumerator whenzero()
    {
        yield return new WaitForSeconds(1);
        cubes[0].gameObject.SetActive(true);
        Isrotate[0].SetBool("Isrotate", true);
        foreach(Transform star in cubes)
        star.renderer.material.Lerp(starColor[0], starColor[1], Mathf.Lerp(0, 1, Time.time));
        Isrotate[1].SetBool("Isrotate", true);
        Isrotate[2].SetBool("Isrotate", true);
        Isrotate[3].SetBool("Isrotate", true);
        StartCoroutine("metalTransfer");
    }

    IEnumerator metalTransfer()
    {
        // The swap lands 0.75 s into the animation started by rotateplay, and clearing the flag
        // then stops it.
        yield return new WaitForSeconds(0.75f);
        metal.renderer.material = metals[Mathf.Min(Lv, metals.Length - 1)];
        Isrotate[0].SetBool("Isrotate", false);
    }

    IEnumerator star01stop()
    {
        // Each stopper clears its star's flag 0.5 s after it was set.
        yield return new WaitForSeconds(0.5f);
        Isrotate[1].SetBool("Isrotate", false);
    }
    IEnumerator star02stop()
    {
        yield return new WaitForSeconds(0.5f);
        Isrotate[2].SetBool("Isrotate", false);
    }
    IEnumerator star03stop()
    {
        yield return new WaitForSeconds(0.5f);
        Isrotate[3].SetBool("Isrotate", false);  
    }

    IEnumerator star02Wait()
    {

        yield return new WaitForSeconds(0.5f);
        Isrotate[2].SetBool("Isrotate", true);
        cubes[1].renderer.material = starColor[1];
        starLight[1].gameObject.SetActive(true);
        StartCoroutine("star02stop");
    }

    IEnumerator star03Wait()
    {

        // The extra half second over star02Wait makes the third star follow the second.
        yield return new WaitForSeconds(1f);
        Isrotate[3].SetBool("Isrotate", true);
        cubes[2].renderer.material.Lerp(starColor[0],starColor[1],Mathf.Lerp(0,1,Time.time));
        starLight[2].gameObject.SetActive(true);
        StartCoroutine("star03stop"); 
    }

}
