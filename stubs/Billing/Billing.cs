// Stand-in for the billing SDKs DXIGame and RENBENEXGame: no payment service is rebuilt. Every Pay
// is answered unpaid, as the SDK answers a payment that did not go through: PayCallBack("-1") is
// sent to the root objects on the next frame. Only a test's own call (Stubs is visible to the
// test project alone) may make the next answer paid.
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Game.Tests")]

public static class DXIGame
{
    /// <summary>Set by a test only: the next Pay is answered with its own id.</summary>
    internal static bool answerPaidOnce;

    public static void Pay(string id)
    {
        Debug.Log("DXIGame.Pay " + id);
        string answer = answerPaidOnce ? id : "-1";
        answerPaidOnce = false;
        EngineLoop.nextFrame.Add(() =>
        {
            foreach (GameObject root in EngineLoop.Roots)
            {
                root.SendMessage("PayCallBack", answer);
            }
        });
    }

    public static void Exit()
    {
        Application.Quit();
    }
}

public static class RENBENEXGame
{
    public static void Pay(string id)
    {
        DXIGame.Pay(id);
    }
}
