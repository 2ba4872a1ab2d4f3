/*
 * Checks the text format of levels, which LevelBase reads with FromString and writes with
 * ToString. A level written out reads back to the same text and values. Stray lines, short value
 * lists, trailing "//" notes and the "joints" heading are handled when reading. A shipped level
 * builds the expected editor objects in the scene, and two editor components are checked for how
 * they behave while playing and while not.
 */
using UnityEngine;
using Xunit;

public class LevelFileTests
{
    /// A level read from text, to look into its parameter lists.
    class Level : LevelBase
    {
        public Level(string text) { FromString(text); }
        public LevelParameter Parameters { get { return parameters; } }
        public CameraStartPosition Camera { get { return cameraStartPosition; } }
        public BeamParameter[] Beams { get { return beamParameters; } }
        public ZoneParameter[] Zones { get { return zoneParameters; } }
        public TriangleParameter[] Triangles { get { return triangleParameters; } }
        public PileParameter[] Piles { get { return pileParameters; } }
        public HintCloudParameter[] Hints { get { return hintParameters; } }
        public DecorParameter[] Decor { get { return decorParameters; } }
        public AnimObjectParameter[] Anim { get { return animObjectParameters; } }
    }

    /// <summary>
    /// Beam lines come in two lengths. beam_00's ten values leave bombPosition at 0, while
    /// beam_01's twelve carry bombPosition 0.2, bombRotation 90 and isStrut 1. The decor lines
    /// differ in the same way: the eight-value line gets zone_id -1 and the eleven-value line gets
    /// zone_id 0.
    /// </summary>
    const string Text = "v.2.0\nparameters\n3.5 1.25 2 1 0 1\ncamera\n10 20 8 2.5\n" +
        "beams\n1.5 0.3 0 -1 0.75 0 0 0 90 0 // beam_00\n2.3 0.25 1 0 1.65 0 0 0 0 1 0.2 90 // beam_01\n" +
        "zones\n2 0 0 1 0.2 2 1 -1 0\ntriangles\n0.5 -0.8 1.3 0 0 0 45\npiles\n1 -0.5 0 0 0 0 0.3\n" +
        "hints\n0 2 -0.5\ndecor\n-2 0.2 1 2 0.4 0.1 15 1\n-3.2 0.5 0.5 0.5 1 0.5 0 0 280 5 0\nanim\n2 1 0.5 0.5 2 0.5 30 0 3\n";

    [Fact]
    public void WrittenLevelReadsBackToTheSameValues()
    {
        var first = new Level(Text);
        var again = new Level(first.ToString());
        // The written text is compared with a second write rather than with Text, because the "//
        // beam_00" notes and number spellings of the input need not come back unchanged.
        Assert.Equal(first.ToString(), again.ToString());
        Assert.Equal(new[] { 2, 1, 0, 1 }, again.Parameters.bombs);
        Assert.Equal(1.25f, again.Parameters.heightGold);
        Assert.Equal(8f, again.Camera.distance);
        Assert.Equal(0f, again.Beams[0].bombPosition);
        Assert.Equal(0.2f, again.Beams[1].bombPosition);
        Assert.Equal(90, again.Beams[1].bombRotation);
        Assert.Equal(1, again.Beams[1].isStrut);
        Assert.Equal(0, again.Zones[0].animObject);
        Assert.Equal(45f, again.Triangles[0].rotation.z);
        Assert.Equal(0.3f, again.Piles[0].width);
        Assert.Equal(2f, again.Hints[0].position.y);
        Assert.Equal(new Vector3(270, 15, 0), again.Decor[0].angle);
        Assert.Equal(-1, again.Decor[0].zone_id);
        Assert.Equal(0, again.Decor[1].zone_id);
        Assert.Equal(3, again.Anim[0].fx_id);
    }

    [Fact]
    public void ParseRulesOfTheFormat()
    {
        // The line before any section is skipped. "1 2 3" fills only the first bomb count, 3, and
        // the others stay 0. The camera's fourth value, 4, is its height despite the trailing
        // note. A "joints" section is read as piles. Sections that are not given leave empty
        // arrays rather than null.
        var level = new Level("stray line\nparameters\n1 2 3\ncamera\n1 2 3 4 // start\njoints\n1 -0.5 0 0 0 0 0.3 // joint\n");
        Assert.Equal(new[] { 3, 0, 0, 0 }, level.Parameters.bombs);
        Assert.Equal(4f, level.Camera.height);
        Assert.Equal(0.3f, Assert.Single(level.Piles).width);
        Assert.Empty(level.Beams);
        Assert.Empty(level.Decor);
    }

    [Fact]
    public void ShippedLevelIsReadWrittenAndBuiltWithEverySection()
    {
        // Level 19 is read from Resources/levels/19.txt and must survive a write and read
        // unchanged.
        var text = ((TextAsset)Resources.Load("levels/19")).text;
        var first = new Level(text);
        Assert.Equal(first.ToString(), new Level(first.ToString()).ToString());

        var level = Play.Level(19);
        level.RetryLevel();
        Assert.Equal(15, Object.FindObjectsOfType(typeof(BeamEditorClass)).Length);
        var zones = Object.FindObjectsOfType(typeof(ZoneEditorClass));
        Assert.Equal(2, zones.Length);
        Assert.Single(Object.FindObjectsOfType(typeof(TriangleEditorClass)));
        Assert.Equal(0.3f, ((PileEditorClass)Assert.Single(Object.FindObjectsOfType(typeof(PileEditorClass)))).width);
        // The hint cloud is looked up with FindObjectsOfTypeAll because FindObjectsOfType skips
        // objects that are not active.
        Assert.Single(Resources.FindObjectsOfTypeAll(typeof(HintCloudClass)));
        var decor = System.Array.ConvertAll(Object.FindObjectsOfType(typeof(DecorEditorClass)), o => (DecorEditorClass)o);
        Assert.Equal(2, decor.Length);
        Assert.Equal(ZONE_TYPE.RED, decor[0].zone.type);
        Assert.True(decor[1].zone == null);
        var anim = (AnimObjectEditorClass)Assert.Single(Object.FindObjectsOfType(typeof(AnimObjectEditorClass)));
        Assert.Equal(0, anim.id);
        Assert.Equal(-1, anim.fx_id);
        // The first zone must point at the very object built for the anim line, not a copy.
        Assert.Same(anim, ((ZoneEditorClass)zones[0]).animObject);
    }

    [Fact]
    public void EditorComponentsWorkOnTheEngine()
    {
        // While playing, Update leaves a width of 0.05 as it is. With isPlaying false, the same
        // call raises the width to 0.1 and scales the transform to match. The finally block puts
        // the static flag back so later tests run in play mode.
        var pile = new GameObject("pile").AddComponent<PileEditorClass>();
        pile.width = 0.05f;
        pile.Update();
        Assert.Equal(0.05f, pile.width);
        Application.isPlaying = false;
        try { pile.Update(); }
        finally { Application.isPlaying = true; }
        Assert.Equal(0.1f, pile.width);
        Assert.Equal(0.1f, pile.transform.localScale.x);

        var hint = HintEditorClass.Create();
        Assert.Equal("HintEditor", hint.gameObject.name);
    }
}
