/*
 * Plays the game end to end through Juego.Comando, with the same typed commands that Main reads,
 * and then checks the scene's state. xUnit makes a new JuegoTests for each test, so the field
 * initializer builds a new Juego, whose constructor clears the static Escena, before the
 * constructor body sends Console output to a StringWriter. Sounds and Application.Quit appear only
 * as lines in that captured output. Time moves only through "wait" commands at 50 frames a second,
 * so each wait's length sets which frame an assertion sees.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time on the one static scene, each on a fresh setup.
public class JuegoTests
{
    readonly Juego juego = new Juego();
    readonly StringWriter salida = new StringWriter();

    public JuegoTests()
    {
        Console.SetOut(salida);
    }

    void Jugar(params string[] lineas)
    {
        foreach (string linea in lineas)
        {
            juego.Comando(linea);
        }
    }

    Rigidbody Cuerpo => juego.jugador.GetComponent<Rigidbody>();
    Vector3 Posicion => juego.jugador.transform.position;
    GameObject Objeto(string nombre) => Escena.objetos.Find(o => o.name == nombre);
    /// <summary>
    /// Counts plays of one clip in the captured output; the trailing newline keeps a name from also
    /// matching a longer name that starts with it.
    /// </summary>
    int Sonidos(string clip) => Regex.Matches(salida.ToString(), "sonido: " + clip + "\n").Count;

    [Fact]
    public void RunPushesAlongZFlipsOnTurningAndKeepsWithinMaxSpeed()
    {
        // Three presses, then 50 frames: the speed along z ends at 5, and the position lands
        // between 5 and 5.1.
        Jugar("Right", "Right", "Right", "wait 1");
        Assert.Equal(5f, Cuerpo.velocity.z);
        Assert.InRange(Posicion.z, 5f, 5.1f);
        Assert.Equal(0f, juego.jugador.transform.eulerAngles.x);

        // Five Left presses turn the run to -5 and the player to 180 about x; y stays 0.5 because
        // the floor takes back each downward step.
        Jugar("Left", "Left", "Left", "Left", "Left", "wait 0.1");
        Assert.Equal(-5f, Cuerpo.velocity.z);
        Assert.Equal(180f, juego.jugador.transform.eulerAngles.x);
        Assert.Equal(0.5f, Posicion.y);
    }

    [Fact]
    public void JumpRisesAndLandsIgnoresPressesInTheAirAndKeepsTheRunAtTheCap()
    {
        // One frame runs the player's Start before the press; the jump is read in the next frame,
        // and 0.3 s later the player is above y 2.
        Jugar("wait 0.02", "Jump", "wait 0.3");
        Assert.True(Posicion.y > 2);
        float subida = Cuerpo.velocity.y;
        Jugar("Jump", "wait 0.02");
        Assert.True(Cuerpo.velocity.y < subida);
        Jugar("wait 2");
        Assert.InRange(Posicion.y, 0.5f, 0.51f);
        Assert.Equal(0f, Cuerpo.velocity.y);

        Jugar("Right", "Right", "Right", "wait 0.1", "Jump", "wait 0.02", "Jump", "wait 0.04");
        Assert.Equal(juego.jugador.maxJump, Cuerpo.velocity.y);
        Assert.Equal(5f, Cuerpo.velocity.z);
    }

    [Fact]
    public void VowelsHideFillTheHudAndPlayTheLetterSoundButThePickUpDoesNotCount()
    {
        // Running at about 5 units a second, the player passes the PickUp at z 4 and reaches A at
        // z 32 within 6.6 s, yet the count is 1.
        Jugar("Right", "Right", "Right", "wait 6.6");
        Assert.False(Objeto("PickUp").activeSelf);
        Assert.False(Objeto("A").activeSelf);
        Assert.Equal(1, juego.jugador.count);
        Assert.Equal("LETRAS: A    ", juego.jugador.countText.text);

        Jugar("wait 2.4");
        Assert.Equal("LETRAS: A E I O ", juego.jugador.countText.text);
        Assert.Equal(4, Sonidos("letra"));
        Assert.True(Objeto("U").activeSelf);
    }

    [Fact]
    public void TheFifthVowelWinsFreezesThePlayerAndQuitsAbout7SecondsLater()
    {
        // By 9.8 s the player reaches U at z 48; the fifth vowel gives the victory clip, and the
        // letter clip stays at four.
        Jugar("Right", "Right", "Right", "wait 9.8");
        Assert.Equal(1, Sonidos("victory"));
        Assert.Equal(4, Sonidos("letra"));
        Assert.Equal("LETRAS: A E I O U", juego.jugador.countText.text);
        Assert.False(juego.ayuda.activeSelf);
        Assert.True(juego.jugador.winText.activeSelf);
        Assert.Equal(new Vector3(0, 140, 90), juego.jugador.transform.eulerAngles);

        // Once FreezeAll is set, Escena.Mover skips the body, so a later Right leaves z unchanged;
        // the quit falls between 6.3 and 6.9 s after this point.
        Jugar("wait 0.3", "Right");
        float z = Posicion.z;
        Jugar("wait 6");
        Assert.Equal(RigidbodyConstraints.FreezeAll, Cuerpo.constraints);
        Assert.Equal(z, Posicion.z);
        Assert.False(Application.cerrada);
        Jugar("wait 0.6");
        Assert.True(Application.cerrada);
    }

    [Fact]
    public void CameraKeepsItsOffsetAndTheIntroGivesWayToHelpAfterSixSeconds()
    {
        Jugar("wait 0.02");
        Vector3 desfase = juego.camara.transform.position - Posicion;
        Jugar("Right", "wait 5.9");
        Assert.Equal(desfase, juego.camara.transform.position - Posicion);
        Assert.True(juego.inicio.activeSelf);
        Assert.False(juego.ayuda.activeSelf);

        Jugar("wait 0.2");
        Assert.False(juego.inicio.activeSelf);
        Assert.True(juego.ayuda.activeSelf);
    }

    [Fact]
    public void HelpHoldsTheCameraAtTheHelpViewForSixSecondsThenAllGoesBack()
    {
        // Help is still hidden, so Comando ignores this Ayuda and the camera stays low.
        Jugar("Ayuda", "wait 0.1");
        Assert.False(juego.salida.activeSelf);
        Assert.True(juego.camara.transform.position.y < 70);

        Jugar("wait 6", "Right", "Ayuda", "wait 1");
        Assert.True(juego.salida.activeSelf);
        Assert.False(juego.ayuda.activeSelf);
        Assert.Equal(new Vector3(63, 74.9f, -12), juego.camara.transform.position);

        Jugar("wait 5");
        Assert.False(juego.salida.activeSelf);
        Assert.True(juego.ayuda.activeSelf);
        // The start offset is camera (8, 4, -6) minus player (0, 0.5, 0) = (8, 3.5, -6), so the
        // camera returns to its usual distance behind the player.
        Assert.Equal(new Vector3(8, 3.5f, -6), juego.camara.transform.position - Posicion);
    }

    [Fact]
    public void ChaoQuitsOnlyWhileTheExitButtonShows()
    {
        // The first Chao comes before help appears and the second after it, but the exit button
        // shows only after Ayuda, so both are ignored.
        Jugar("Chao", "wait 6.1", "Chao");
        Assert.False(Application.cerrada);
        Jugar("Ayuda", "Chao");
        Assert.True(Application.cerrada);
        Assert.Contains("Application.Quit", salida.ToString());
    }

    [Fact]
    public void LettersSpinAndPulse()
    {
        // 0.78 s is 39 frames; the expected angles are 45 degrees a second times that, and a
        // vowel's scale is 1.1 here and back to 1 at twice that time.
        Jugar("wait 0.78");
        Assert.Equal(45 * 0.78f, Objeto("PickUp").transform.eulerAngles.z, 3);
        Assert.Equal(-45 * 0.78f, Objeto("A").transform.eulerAngles.y, 3);
        Assert.Equal(1.1f, Objeto("A").transform.localScale.x, 4);

        Jugar("wait 0.78");
        Assert.Equal(1f, Objeto("E").transform.localScale.x, 4);
    }

    [Fact]
    public void TouchingTheBlockPlaysItsClip()
    {
        // The block's box overlaps the player's once the player passes z 7 (half sizes 0.5 + 0.5
        // from z 8), which the run reaches between 1.3 and 1.5 s.
        Jugar("Right", "Right", "Right", "wait 1.3");
        Assert.Equal(0, Sonidos("bloque"));
        Jugar("wait 0.2");
        Assert.Equal(1, Sonidos("bloque"));
    }
}
