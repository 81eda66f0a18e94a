/*
 * Tests the editor selector tools. A GameObjectSelector gathers components under its targetRoot
 * objects, and each Selector*Condition component joins it through Reset and culls its results by
 * assets, words, tags, layers or transform values. The designer's picks are stood in for by the
 * static GameObjectSelector.selection list, which the Add commands read and Select overwrites.
 * Commands are called by their menu names through EditorMenu.Run. CullResult is also called
 * through the SelectorCondition base type to show that each condition's own cull is reached.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectorTests : GameTest
{
    /// <summary>
    /// Keeps the result order, which is what the asserts compare.
    /// </summary>
    static string[] Names(List<Component> results)
    {
        return results.Select(c => c.name).ToArray();
    }

    /// <summary>
    /// Each part gets its own named child, so every result can be told apart by name.
    /// </summary>
    static T Part<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    [Fact]
    public void EachConditionCullsTheSelectorResultsByTheAssetsPickedInTheSelection()
    {
        Material paint = EditorMenu.NewMaterial("Paint"), glass = EditorMenu.NewMaterial("Glass");
        // The one texture serves as paint's main texture and as the source of both sprites.
        Texture2D rust = new Texture2D(2, 2);
        paint.SetTexture("_MainTex", rust);
        Mesh box = new Mesh { name = "Box" }, wheel = new Mesh { name = "Wheel" };
        Sprite icon = Sprite.Create(rust, new Rect(0, 0, 2, 2), Vector2.one), frame = Sprite.Create(rust, new Rect(0, 0, 1, 1), Vector2.one);
        Font arial = new Font(), serif = new Font();
        GameObject props = null;
        Host.Build(() =>
        {
            props = new GameObject("Props");
            Part<MeshRenderer>(props.transform, "Crate").sharedMaterials = new[] { paint };
            Part<MeshFilter>(props.transform.Find("Crate"), "CrateMesh").sharedMesh = box;
            Part<MeshRenderer>(props.transform, "Window").sharedMaterials = new[] { glass };
            Part<MeshRenderer>(props.transform, "Wheel").sharedMaterials = new[] { paint, glass };
            Part<MeshFilter>(props.transform.Find("Wheel"), "WheelMesh").sharedMesh = wheel;
            Part<MeshFilter>(props.transform, "NoMesh");
            Part<MeshRenderer>(props.transform, "Hidden").gameObject.SetActive(false);
            Transform canvas = new GameObject("Canvas").transform;
            Part<Image>(canvas, "Icon").sprite = icon;
            Part<Image>(canvas, "Frame").sprite = frame;
            Part<Text>(canvas, "Title").font = arial;
            Part<Text>(canvas, "Label").font = serif;
        });

        // Reset joins a selector and sets the condition's type; Select collects the active ones.
        SelectorRendererCondition renderers = new GameObject("Renderers").AddComponent<SelectorRendererCondition>();
        renderers.Reset();
        GameObjectSelector selector = renderers.targetSelector;
        Assert.Same(selector, renderers.GetComponent<GameObjectSelector>());
        selector.targetRoot = new[] { props };
        EditorMenu.Run(selector, "Select");
        // Hidden is inactive and left out, and Canvas is a separate root outside props.
        Assert.Equal(new[] { "Crate", "Window", "Wheel" }, Names(selector.results));
        // Select also writes the found GameObjects into the static selection, which is why each
        // later pick replaces it first.
        Assert.Equal(selector.results.Select(c => (Object)c.gameObject), GameObjectSelector.selection);

        // The designer picks a material and a texture; each Add command takes its own type.
        GameObjectSelector.selection = new List<Object> { glass, rust };
        EditorMenu.Run(renderers, "AddMaterialToExceptList");
        EditorMenu.Run(renderers, "AddTextureToExpectList");
        Assert.Equal(new[] { glass }, renderers.exceptMaterials);
        Assert.Equal(new Texture[] { rust }, renderers.expectTextures);
        EditorMenu.Run(renderers, "Cull Result");
        // Trace: excepting glass drops Window and also Wheel, whose second material is glass.
        // Expecting rust then keeps Crate, whose paint material uses that texture.
        Assert.Equal(new[] { "Crate" }, Names(selector.results));

        SelectorMeshFilterCondition meshes = new GameObject("Meshes").AddComponent<SelectorMeshFilterCondition>();
        meshes.Reset();
        EditorMenu.Run(meshes.targetSelector, "Select");
        GameObjectSelector.selection = new List<Object> { box };
        EditorMenu.Run(meshes, "AddMeshToExceptList");
        // A filter without a mesh holds no word, so the expected word culls it.
        meshes.selfExceptWords.Add("Box");
        meshes.selfExpectWords.Add("Wheel");
        EditorMenu.Run(meshes, "Cull Result");
        // Of the filters built above, CrateMesh is dropped by the picked box mesh and NoMesh by
        // the expected word, which leaves WheelMesh.
        Assert.Equal(new[] { "WheelMesh" }, Names(meshes.targetSelector.results));

        SelectorImageCondition images = new GameObject("Images").AddComponent<SelectorImageCondition>();
        images.Reset();
        EditorMenu.Run(images.targetSelector, "Select");
        GameObjectSelector.selection = new List<Object> { icon };
        EditorMenu.Run(images, "AddToExpectSpriteList");
        // A tool that runs its conditions through the base class gets each one's own cull.
        ((SelectorCondition)images).CullResult();
        // Frame uses the same texture as Icon but is a different sprite, so the match is by sprite
        // and Frame goes.
        Assert.Equal(new[] { "Icon" }, Names(images.targetSelector.results));

        SelectorTextCondition texts = new GameObject("Texts").AddComponent<SelectorTextCondition>();
        texts.Reset();
        EditorMenu.Run(texts.targetSelector, "Select");
        GameObjectSelector.selection = new List<Object> { arial };
        // The command named AddToExceptSpriteList takes the picked font here, so Title, which uses
        // arial, is culled.
        EditorMenu.Run(texts, "AddToExceptSpriteList");
        ((SelectorCondition)texts).CullResult();
        Assert.Equal(new[] { "Label" }, Names(texts.targetSelector.results));
    }

    [Fact]
    public void NameTagLayerAndTransformConditionsCullTheSameSelection()
    {
        GameObject street = null;
        Host.Build(() =>
        {
            street = new GameObject("Street");
            Part<Transform>(street.transform, "Lamp_A").gameObject.layer = 4;
            Part<Transform>(street.transform, "Lamp_B_broken").tag = "EditorOnly";
            Transform tree = Part<Transform>(street.transform, "Tree");
            tree.localPosition = new Vector3(8, 0, 0);
            tree.localRotation = Quaternion.Euler(0, 45, 0);
            Transform park = Part<Transform>(street.transform, "Park");
            Part<Transform>(park, "Lamp_C").localPosition = new Vector3(9, 0, 0);
            park.localRotation = Quaternion.Euler(0, 90, 0);
        });
        // All three conditions sit on one object, and the Reset of each joins the same
        // GameObjectSelector there.
        GameObject tools = new GameObject("Tools");
        SelectorNameCondition byName = tools.AddComponent<SelectorNameCondition>();
        SelectorTagAndLayerCondition byTag = tools.AddComponent<SelectorTagAndLayerCondition>();
        SelectorTransformCondition byPlace = tools.AddComponent<SelectorTransformCondition>();
        byName.Reset();
        byTag.Reset();
        byPlace.Reset();
        GameObjectSelector selector = tools.GetComponent<GameObjectSelector>();
        Assert.Same(selector, byTag.targetSelector);
        selector.targetRoot = new[] { street };

        // Name keywords: the parent's name must hold "Street", the own name "Lamp" and not a picked name.
        byName.parentKeyWords.Add("Street");
        byName.selfExpectWords.Add("Lamp");
        GameObjectSelector.selection = new List<Object> { street.transform.Find("Lamp_B_broken").gameObject };
        EditorMenu.Run(byName, "AddNameToExceptList");
        Assert.Equal(new[] { "Lamp_B_broken" }, byName.selfExceptWords);
        EditorMenu.Run(selector, "Select");
        ((SelectorCondition)byName).CullResult();
        // Trace: Lamp_C fails the parent word because its parent is Park, Lamp_B_broken is
        // excepted, and Tree and Park lack "Lamp".
        Assert.Equal(new[] { "Lamp_A" }, Names(selector.results));

        EditorMenu.Run(selector, "Select");
        byTag.exceptTags.Add("EditorOnly");
        byTag.exceptLayers = 1 << 4;
        ((SelectorCondition)byTag).CullResult();
        // The fresh Select gathers Street itself and all of its descendants. Lamp_B_broken goes by
        // its tag, and Lamp_A goes because its layer 4 is in the mask 1 << 4, which is 16.
        Assert.Equal(new[] { "Street", "Tree", "Park", "Lamp_C" }, Names(selector.results));

        byPlace.targetValue = 5;
        byPlace.flag = 1;
        EditorMenu.Run(byPlace, "CullTranformLocalPositionX");
        // With flag 1 and targetValue 5, the objects with local x above 5 stay: Tree at 8 and
        // Lamp_C at 9. Street and Park, at 0, go.
        Assert.Equal(new[] { "Tree", "Lamp_C" }, Names(selector.results));

        // Lamp_C is unturned under its turned parent; the turned Tree goes.
        byPlace.targetValue = 0;
        byPlace.flag = 0;
        // With flag 0 and targetValue 0, Lamp_C at local yaw 0 stays and Tree at 45 goes.
        EditorMenu.Run(byPlace, "CullTranformLocalRotationY");
        Assert.Equal(new[] { "Lamp_C" }, Names(selector.results));
    }
}
