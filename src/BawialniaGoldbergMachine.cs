/*
 * Holds every part of the chain reaction and resets them together. Parts call ResetAnim after a
 * run that misses, usually 2 s later through Invoke. Each part replays its reset clip and restores
 * its own state. The start path is then added back to ballstart.
 */
using UnityEngine;

public class BawialniaGoldbergMachine : MonoBehaviour
{
    public BawialniaKsiega ksiega;
    public BawialniaKuchenka kuchenka;
    public BawialniaKatapulta katapulta;
    public BawialniaLont lont1;
    public BawialniaLont lont2;
    public BawialniaPalnik[] palniki;
    public BawialniaPistolet pistolet;
    public BawialniaPodest podest;
    public BawialniaRakieta rakieta;
    public BawialniaSmiglo smiglo;
    public BawialniaZapadka zapadka;
    public BawialniaZapalniczka zapalniczka;

    public CurvePathMover ballstart;
    public CurvePaths start;

    public BawialniaDonica donica;
    public BawialniaSruba sruba;
    public BawialniaPolka polka;
    public BawialniaBalonik balonik;

    public void ResetAnim()
    {
        ksiega.ResetAnim();
        kuchenka.ResetAnim();
        lont1.ResetAnim();
        lont2.ResetAnim();
        pistolet.ResetAnim();
        donica.ResetAnim();
        // palniki needs at least four entries, since indexes 0 to 3 are reset directly.
        palniki[0].ResetAnim();
        palniki[1].ResetAnim();
        palniki[2].ResetAnim();
        palniki[3].ResetAnim();
        rakieta.ResetAnim();
        zapadka.ResetAnim();
        zapalniczka.ResetAnim();
        katapulta.ResetAnim();
        // Adding start to ballstart's curvePaths is the step that sends the ball off again.
        ballstart.curvePaths.Add(start);
        polka.ResetAnim();
        balonik.ResetAnim();
        sruba.ResetAnim();
    }
}
