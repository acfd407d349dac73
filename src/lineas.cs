/*
 * Tracks the objects tagged "Enemy" inside this lane's trigger and strikes them all at once.
 * OnTriggerStay adds an enemy the first time it is seen, and OnTriggerExit removes it.
 * addforceEnemigos, which CharacterScript.habilidadSEnemy calls on both lanes, launches each
 * tracked enemy upward, removes one of its lives and sets its "IsDano" trigger.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class lineas : MonoBehaviour
{
    GameManager gameManager;

    public List<GameObject> items = new List<GameObject>();

    GameObject[] arrayOfGameObjects;


    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerStay(Collider other)
    {


        if (other.gameObject.tag == "Enemy")
        {
            Debug.Log("Dentro");
            // OnTriggerStay fires every physics step, so the Contains check keeps each enemy
            // listed once.
            if (!items.Contains(other.gameObject))
            {
                items.Add(other.gameObject);
            }


        } 
       
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            Debug.Log("Dentro");
            if (items.Contains(other.gameObject))
            {
                // A listed enemy leaving the lane is taken off the list.
                items.Remove(other.gameObject);
            }


        }
    }

    public void addforceEnemigos()
    {
        Debug.Log("addforce");
        // Loops over a copy of the list, so the loop does not depend on later changes to it.
        GameObject[] enemigos = items.ToArray();

        foreach (var item in enemigos)

        {
            Debug.Log("for");
            // Entries whose object has been destroyed compare equal to null in Unity and are
            // skipped.
            if (item != null)
            {
                // With int arguments the maximum is excluded, so the upward force is 255 to 264.
                int rando = Random.Range(255, 265);
                Debug.Log("GetEnemigo");
                if (item.GetComponent<EnemyScript>())
                {

                    item.GetComponent<EnemyScript>().Rig.AddForce(Vector3.up * rando);

                    // A life is removed only while at least one remains, which keeps the icon
                    // index at 0 or above. At 0 the enemy's own update destroys it.
                    if (item.GetComponent<EnemyScript>().vida >= 1)
                    {
                        item.GetComponent<EnemyScript>().panelVidas.transform.GetChild(item.GetComponent<EnemyScript>().vida - 1).GetComponent<Image>().color = new Color(0, 0, 0, 100);
                        item.GetComponent<EnemyScript>().vida--;


                    }




                }
                else if (item.GetComponent<OniScript>())
                {
                    item.GetComponent<OniScript>().Rig.AddForce(Vector3.up * rando);
                    if (item.GetComponent<OniScript>().vidas >= 1)
                    {
                        item.GetComponent<OniScript>().panelVidas.transform.GetChild(item.GetComponent<OniScript>().vidas - 1).GetComponent<Image>().color = new Color(0, 0, 0, 100);
                        item.GetComponent<OniScript>().vidas--;


                    }


                }
                else
                {
                    // Destroy is deferred, so the trigger below still reaches this object during
                    // this call.
                    Destroy(item);
                }

                item.GetComponent<Animator>().SetTrigger("IsDano");


            }
            else
            {
                Debug.Log("saltar");


            }


        }





    }

}
