/*
 * Saves the options menu as JSON. OpcionesData takes a snapshot of a CanvasOp's control values,
 * and SaveOpciones writes it to, or reads it from, one file under the persistent data path.
 * LoadAjustes returns null when the file is missing or JsonUtility rejects its text, so callers
 * must check for null.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class OpcionesData
{

    public int graficos;
    public int frameRate;
    public int resolucion;
    public bool vSyncActive;
    public bool fpslook;
    public bool fullScreamB;
    public float sliderAudioMaster;
    public float sliderAudioMusica;
    public float sliderAudioFx;
    
    
    /// <summary>
    /// Reads values from UI controls, not from engine state. Dropdown values are stored as indices,
    /// so resolucion only points at the same mode if the resolution list has the same order when it
    /// is loaded.
    /// </summary>
    public OpcionesData(CanvasOp canvas)
    {

        fullScreamB = canvas.fullScreamToggle.isOn;
        resolucion = canvas.resolutionDropdown.value;
        fpslook = canvas.lookfpsToggle.isOn;
        frameRate = canvas.limiteFpsToggle.value;
        graficos = canvas.graficoToggle.value;
        vSyncActive = canvas.vSyncToggle.isOn;
        
        sliderAudioMaster = canvas.audioMaster.value;
        sliderAudioMusica = canvas.audioMusica.value;
        sliderAudioFx = canvas.audioEfectosFx.value;

    }

    private OpcionesData()
    {
    }
}

public static class SaveOpciones
{
    public static void SaveOpcionesUi(CanvasOp canvas)
    {
        string path = Application.persistentDataPath + "/grafic.fun";

        OpcionesData data = new OpcionesData(canvas);
        
        // Each save replaces the whole previous file.
        File.WriteAllText(path, JsonUtility.ToJson(data));
        
    }

    public static OpcionesData LoadAjustes()
    {
        string path = Application.persistentDataPath + "/grafic.fun";
        
        if (File.Exists(path))
        {
          try
          {
              // JsonUtility throws ArgumentException on malformed JSON, and that case is reported
              // as null, the same as a missing file.
              return JsonUtility.FromJson<OpcionesData>(File.ReadAllText(path));
          }
          catch (System.ArgumentException)
          {
              return null;
          }
        }
        else
        {
            Debug.Log("No se a Encontrado un archivo de guardado en " + path);
            return null;
        }
    }
}
