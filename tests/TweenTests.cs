/*
 * Starts each DOTween demo through Host.Start and samples transforms after game-time waits. Each
 * check passes when the sampled position lies within 0.1 of the expected one.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The DOTween demos, as the host wires and runs them.
    /// </summary>
    public class TweenTests
    {
        private static Transform Find(string name)
        {
            // Last throws when no live transform has the name, so a missing object fails the test
            // at once; when several match, the latest found is used.
            return Object.FindObjectsOfType<Transform>().Last(t => t.name == name);
        }

        private static void AssertNear(Vector3 expected, Vector3 actual)
        {
            // The check uses distance, so small per-frame timing differences don't fail it; the
            // message shows both vectors.
            Assert.True(Vector3.Distance(expected, actual) < 0.1f, expected + " != " + actual);
        }

        [Fact]
        public void BasicsMovesBothCubesByTheOffsetAndBackAgainAndAgain()
        {
            Host.Start("basics");
            Transform cubeA = Find("CubeA");
            Transform cubeB = Find("CubeB");
            Vector3 offset = new Vector3(-2, 2, 0);

            // Each second the cubes reach the offset (-2, 2, 0) from their start or return to it:
            // CubeA goes from (2, 0, 0) to (0, 2, 0) and back, twice.
            foreach (Vector3 expected in new[] { offset, Vector3.zero, offset, Vector3.zero })
            {
                Host.Execute("wait 1");
                AssertNear(new Vector3(2, 0, 0) + expected, cubeA.position);
                AssertNear(new Vector3(-2, 0, 0) + expected, cubeB.position);
            }
        }

        [Fact]
        public void SequencesPlaysItsStepsForwardBackForwardBackThenStops()
        {
            Host.Start("sequences");
            Transform target = Find("Target");

            Host.Execute("wait 1");
            AssertNear(new Vector3(2, 2, 0), target.position);
            // Rotations are compared by where they send the forward vector, so two quaternions for
            // the same turn (q and -q) still match.
            AssertNear(Quaternion.Euler(0, 135, 0) * Vector3.forward, target.rotation * Vector3.forward);
            AssertNear(Vector3.one, target.localScale);
            Host.Execute("wait 1");
            AssertNear(new Vector3(4, 2, 0), target.position);
            AssertNear(new Vector3(1, 0.2f, 1), target.localScale);
            // After 4 s the target has played back to the start; 2 s later it is forward again,
            // and 3 s after that it is back at the start with rotation and scale reset.
            Host.Execute("wait 2");
            AssertNear(Vector3.zero, target.position);
            AssertNear(Vector3.one, target.localScale);
            Host.Execute("wait 2");
            AssertNear(new Vector3(4, 2, 0), target.position);
            Host.Execute("wait 3");
            AssertNear(Vector3.zero, target.position);
            AssertNear(Vector3.forward, target.rotation * Vector3.forward);
            AssertNear(Vector3.one, target.localScale);
        }
    }
}
