/*
 * Runs an order puzzle: each broken stone reports its index through BreakStone, and once as many
 * stones are broken as the solution has entries, the sequence is compared position by position. A
 * mismatch freezes the player, shows the event camera and restores all stones, while a full match
 * stores the solved flag in the save data and raises the door. The saved flag decides, after
 * loading and on each later enable, whether the door is up and the stones are hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FelsBrechRätselSaveData
{
    public bool rätselGelöst;
}

public class FelsBrechRätsel : SaveableMonoBehaviour<FelsBrechRätselSaveData>
{
    public int[] solution;
    public List<int> playersSolution;

    public GameObject[] Felsen;

    public GameObject EventCam;

    public Animator Türe;

    private Player p;

    protected override void StartPostSaveLoad()
    {
        if(save.rätselGelöst)
        {
            Türe.SetTrigger("Oben");
            foreach (GameObject Fels in Felsen)
            {
                Fels.SetActive(false);
            }
        }
        else
        {
            Türe.SetTrigger("Unten");
            foreach (GameObject Fels in Felsen)
            {
                Fels.SetActive(true);
            }
        }



        // p is set only here, so OnEnable does nothing until this method has run after loading.
        p = FindObjectOfType<Player>();
    }

    private void OnEnable()
    {
        if(p != null)
        {
            if(save.rätselGelöst)
            {
                Türe.SetTrigger("Oben");
                foreach (GameObject Fels in Felsen)
                {
                    Fels.SetActive(false);
                }
            }
            else
            {
                Türe.SetTrigger("Unten");
                foreach (GameObject Fels in Felsen)
                {
                    Fels.SetActive(true);
                }
            }


        }
    }

    public void ResetRätsel()
    {
        foreach (GameObject Fels in Felsen)
        {
            Fels.SetActive(true);
            playersSolution.Clear();
        }
    }

    public void BreakStone(int stoneIndex)
    {
        playersSolution.Add(stoneIndex);

        checkIfAllStonesAreBroken();
    }

    public void checkIfAllStonesAreBroken()
    {
        // Example: with solution {2, 0, 1} and breaks 2, 1, 0, the check runs on the third break
        // and fails at position 1.
        if (playersSolution.Count == solution.Length)
        {
            for (int i = 0; i < solution.Length; i++)
            {
                if (playersSolution[i] != solution[i])
                {
                    p.canMove = false;
                    p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    StartCoroutine(rätselVerkackt());
                    return;
                }
            }

            p.canMove = false;
            p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // Set before the coroutine starts, so the solved state is stored while the cutscene is
            // still playing.
            save.rätselGelöst = true;
            StartCoroutine(rätselGelöst());
        }
    }

    public IEnumerator rätselVerkackt()
    {
        yield return new WaitForSeconds(0.5f);
        EventCam.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        // The stones come back while the event camera shows them, and playersSolution is emptied
        // for the next try.
        ResetRätsel();
        yield return new WaitForSeconds(2f);
        EventCam.SetActive(false);
        p.canMove = true;
    }

    public IEnumerator rätselGelöst()
    {
        yield return new WaitForSeconds(0.5f);
        EventCam.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        Türe.SetTrigger("Hoch");
        yield return new WaitForSeconds(2f);
        EventCam.SetActive(false);
        p.canMove = true;
    }


}
