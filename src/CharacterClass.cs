/*
 * Per-frame player logic that takes the player's animator, object and script. It pins the player
 * to z = 0, casts rays left and right to flag attackable enemies and toggle the matching line
 * objects, then turns key presses into attacks, turns, walking or one of two abilities. A and D
 * attack only when that side's ray hit an enemy and the animator is in Idel. S sets Stop on every
 * tagged enemy and spawner until finHabilidadSFun clears it. W enables the arm hit object. Both
 * abilities need a full charge image and empty it when used.
 */
using UnityEngine;

public static class CharacterClass
{
    public static void movCharacter(Animator anim, GameObject character, CharacterScript characterScript)
    {
        // Direccion de los controles y forzar la posición del player en 0
        float dirMove = Input.GetAxis("Horizontal");
        // Keeps x and y but resets z every call, so any drift off the z = 0 plane is undone.
        character.transform.position = new Vector3(character.transform.position.x, character.transform.position.y, 0);

        RaycastHit hit;

        //raycast a la derecha 
        if (Physics.Raycast(character.transform.position + characterScript.raycastVectors, Vector3.right, out hit, characterScript.raycastCharacterDistancia, characterScript.layerMask))
        {
            // A hit within layerMask and raycastCharacterDistancia that is not tagged Enemy still
            // clears the right flag, so only an enemy on that side counts.
            if (hit.transform.gameObject.tag == "Enemy")
            {
                Debug.DrawRay(character.transform.position + characterScript.raycastVectors, Vector3.right * characterScript.raycastCharacterDistancia, Color.black);
                characterScript.AtacarRigth = true;

                characterScript.LineaRigth.SetActive(true);
            }
            else
            {
                Debug.DrawRay(character.transform.position + characterScript.raycastVectors, -Vector3.right * characterScript.raycastCharacterDistancia, Color.green);
                characterScript.AtacarRigth = false;
                characterScript.LineaRigth.SetActive(false);

            }
        }
        else
        {
            // With no hit at all the flag is cleared too, so both flags always reflect this
            // frame's rays.
            characterScript.AtacarRigth = false;
            characterScript.LineaRigth.SetActive(false);

        }


        // Mirrors the right-side check to the left, from the same origin offset by raycastVectors.
        if (Physics.Raycast(character.transform.position + characterScript.raycastVectors, -Vector3.right, out hit, characterScript.raycastCharacterDistancia, characterScript.layerMask))
        {
            if (hit.transform.gameObject.tag == "Enemy")
            {
                characterScript.AtacarLeft = true;
                characterScript.LineaLeft.SetActive(true);
            }
            else
            {
                characterScript.AtacarLeft = false;
                characterScript.LineaLeft.SetActive(false);
            }
        }
        else
        {
            characterScript.AtacarLeft = false;
            characterScript.LineaLeft.SetActive(false);

        }


        //Derecha
        if ((Input.GetKeyDown(KeyCode.D)) && (characterScript.AtacarRigth == true))
        {

            // If an enemy is flagged but the animator is not in Idel, the press does nothing, not
            // even a turn.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idel"))
            {
                // Golpe cycles from 0 to 1 to 2 and back to 0, firing Ataque each time. Any other
                // Golpe value fires nothing, but the character still turns.
                if (anim.GetInteger("Golpe") == 0)
                {
                    anim.SetTrigger("Ataque");
                    anim.SetInteger("Golpe", 1);
                }
                else if (anim.GetInteger("Golpe") == 1)
                {
                    anim.SetTrigger("Ataque");
                    anim.SetInteger("Golpe", 2);

                }
                else if (anim.GetInteger("Golpe") == 2)
                {
                    anim.SetTrigger("Ataque");
                    anim.SetInteger("Golpe", 0);
                }
                rotarCharacter(character, Vector3.right);
            }

        }

        //Izquierda
        if ((Input.GetKeyDown(KeyCode.A)) && (characterScript.AtacarLeft == true))
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idel"))
            {

                // Both sides share the one Golpe counter, so alternating A and D continues the
                // same sequence.
                if (anim.GetInteger("Golpe") == 0)
                {
                    anim.SetTrigger("Ataque");
                    anim.SetInteger("Golpe", 1);
                }
                else if (anim.GetInteger("Golpe") == 1)
                {
                    anim.SetTrigger("Ataque");
                    anim.SetInteger("Golpe", 2);

                }
                else if (anim.GetInteger("Golpe") == 2)
                {
                    anim.SetTrigger("Ataque");
                    anim.SetInteger("Golpe", 0);
                }
                rotarCharacter(character, -Vector3.right);
            }
        }

        //Derecha
        if ((Input.GetKeyDown(KeyCode.D)) && (characterScript.AtacarRigth == false))
        {

            // Reached only when no enemy is flagged on the right, so D just faces right and fires
            // Walking.
            rotarCharacter(character, (Vector3.right));
            anim.SetTrigger("Walking");
        }

        if ((Input.GetKeyDown(KeyCode.A)) && (characterScript.AtacarLeft == false))
        {

            rotarCharacter(character, -Vector3.right);
            anim.SetTrigger("Walking");
        }


        // A full fillAmount marks the ability as charged. Without it the press is ignored before
        // any animator check.
        if (Input.GetKeyDown(KeyCode.S) && characterScript.GameManager.imgCargaUltiS.fillAmount >= 1f)
        {

            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idel"))
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("HabilidadArriba"))
                {
                    anim.SetTrigger("HabilidadS");
                    habilidadSFun(characterScript.GameManager);
                    // Emptying the charge image keeps S inert until something refills fillAmount
                    // to 1.
                    characterScript.GameManager.imgCargaUltiS.fillAmount = 0f;
                    characterScript.GameManager.imgCargaUltiS.color = new Color(0, 0, 0, 60);
                    // Returning here skips the W check for this frame, so pressing S and W
                    // together uses only S.
                    return;
                }
            }

        }
        if (Input.GetKeyDown(KeyCode.W) && characterScript.GameManager.imgCargaUltiW.fillAmount >= 1f)
        {

            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idel"))
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("HabiolidadAbajo"))
                {
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("HabiolidadAbajo 1"))
                    {
                        anim.SetTrigger("HabilidadW");
                        // Unlike S, W calls no freeze helper. It enables habilidadWArmsHit, sets
                        // Damage, and resets its own charge image.
                        characterScript.habilidadWArmsHit.SetActive(true);
                        characterScript.Damage = true;
                        characterScript.GameManager.imgCargaUltiW.fillAmount = 0f;
                        characterScript.GameManager.imgCargaUltiW.color = new Color(0, 0, 0, 60);
                    }
                }
            }
        }


    }

    #region Function
    /// <summary>
    /// LookRotation with a pure left or right vector makes the character face that way along x,
    /// keeping world up.
    /// </summary>
    static void rotarCharacter(GameObject character, Vector3 direccion)
    {
        character.transform.rotation = Quaternion.LookRotation(direccion);

    }
    static void audioDash(AudioSource audio, AudioClip dash)
    {
        audio.PlayOneShot(dash);
    }
    /// <summary>
    /// Searches the scene by tag on each call and stores the arrays on the GameManager. EnemyScript
    /// takes priority over OniScript, and an enemy with neither is skipped.
    /// </summary>
    static void habilidadSFun(GameManager script)
    {


        script.EnemyList = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < script.EnemyList.Length; i++)
        {
            Debug.Log("S");

            if (script.EnemyList[i].GetComponent<EnemyScript>())
            {
                script.EnemyList[i].GetComponent<EnemyScript>().Stop = true;
            }
            else if (script.EnemyList[i].GetComponent<OniScript>())
            {
                script.EnemyList[i].GetComponent<OniScript>().Stop = true;
            }


        }
        script.SpawnList = GameObject.FindGameObjectsWithTag("EnemySpawn");
        for (int i = 0; i < script.SpawnList.Length; i++)
        {
            Debug.Log("S");

            script.SpawnList[i].GetComponent<SpawnerEnemy>().Stop = true;

        }
        // Records on the character's script that the freeze is on; finHabilidadSFun clears it.
        script.Script_Character.HabilidadSActiva = true;
    }
    /// <summary>
    /// Reverses habilidadSFun using fresh tag searches, so it acts on the enemies present now
    /// rather than on the earlier list.
    /// </summary>
    public static void finHabilidadSFun(GameManager script)
    {

        script.EnemyList = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < script.EnemyList.Length; i++)
        {
            if (script.EnemyList[i].GetComponent<EnemyScript>())
            {
                Debug.Log("S");
                script.EnemyList[i].GetComponent<EnemyScript>().Stop = false;
            }
            else if (script.EnemyList[i].GetComponent<OniScript>())
            {
                script.EnemyList[i].GetComponent<OniScript>().Stop = false;
            }
        }
        script.SpawnList = GameObject.FindGameObjectsWithTag("EnemySpawn");
        for (int i = 0; i < script.SpawnList.Length; i++)
        {
            Debug.Log("S");

            script.SpawnList[i].GetComponent<SpawnerEnemy>().Stop = false;

        }
        script.Script_Character.HabilidadSActiva = false;
    }
    #endregion
}
