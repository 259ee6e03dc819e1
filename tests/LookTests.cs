/*
 * Drives ChangeLook, found on Menu's Hero and Level1's Player, through its public methods. It
 * checks what it puts on its skin renderer, portrait image, masks and body sliders, and what it
 * writes back into GameManager. Which material and sprite refresh picks depends on its own
 * inperso, bylevel, inweapon and create_weapon flags together with GameManager's inperso, inlevel
 * and inweapon. Masks step between Mask0 and Mask3 with wrap-around, and the body sliders and
 * weight set blend-shape weights and custom_skin.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LookTests : Play
{
    [Fact]
    public void RefreshPicksMaterialSpriteAndMaskFromItsFlags()
    {
        var gm = Start("Menu");
        var look = Find<ChangeLook>("Hero");
        Assert.Same(look.mat[0], look.skin.material);
        // With its inperso flag set, GameManager.inperso 2 selects material 2 and sprite 2.
        gm.inperso = 2;
        look.refresh();
        Assert.Same(look.mat[2], look.skin.material);
        Assert.Same(look.spr[2], look.img.sprite);
        // Switched to bylevel, inlevel 4 selects index 1 for both material and sprite.
        look.inperso = false;
        look.bylevel = true;
        gm.inlevel = 4;
        look.refresh();
        Assert.Same(look.mat[1], look.skin.material);
        Assert.Same(look.spr[1], look.img.sprite);
        // With inweapon, inweapon 5 turns the hidden obj_mask[1] back on and shows sprite 2.
        look.inweapon = true;
        gm.inweapon = 5;
        look.obj_mask[1].SetActive(false);
        look.refresh();
        Assert.True(look.obj_mask[1].activeSelf);
        Assert.Same(look.spr[2], look.img.sprite);
        // create_weapon also instantiates a mask and rewrites GameManager.inweapon from 5 to 4.
        look.create_weapon = true;
        look.refresh();
        // perso 2 has atk 4: mask 4 % 4.
        Assert.Equal("Mask0(Clone)", look.gotmask.name);
        Assert.Equal(4, gm.inweapon);
    }

    [Fact]
    public void MasksStepWithWrapAroundAndTheButtonRebuildsThem()
    {
        var gm = Start("Menu");
        var look = Find<ChangeLook>("Hero");
        look.iam = 1;
        // set_mask parents the new clone to the ChangeLook itself, while change_mask below parents
        // it to head.
        look.set_mask(0);
        // perso 0 has def 1.
        Assert.Equal("Mask1(Clone)", look.gotmask.name);
        Assert.Same(look.transform, look.gotmask.transform.parent);
        gm.inweapon = 3;
        var old = look.gotmask;
        // From inweapon 3, change_mask wraps up to Mask0, and change_mask_moin then wraps back
        // down to Mask3.
        look.change_mask();
        Assert.Equal("Mask0(Clone)", look.gotmask.name);
        Assert.Same(look.head.transform, look.gotmask.transform.parent);
        look.change_mask_moin();
        Assert.Equal("Mask3(Clone)", look.gotmask.name);
        look.destroy_mask();
        // Host.Frame carries out the queued destroys, after which both the replaced and the
        // current mask compare equal to null and inweapon is -1.
        Host.Frame();
        Assert.True(old == null && look.gotmask == null);
        Assert.Equal(-1, gm.inweapon);
        look.inweapon = true;
        look.refresh();
        // No mask is worn: the portrait stays that of perso 0.
        Assert.Same(look.spr[0], look.img.sprite);
        // The Play button's click message rebuilds the mask, giving Mask1 again.
        GameObject.Find("Play").SendMessage("click");
        Assert.Equal("Mask1(Clone)", look.gotmask.name);
    }

    [Fact]
    public void MaterialsCycleAndFollowTheLevel()
    {
        var gm = Start("Menu");
        var look = Find<ChangeLook>("Hero");
        gm.inperso = 2;
        // change_mat from inperso 2 wraps round to 0.
        look.change_mat();
        Assert.Equal(0, gm.inperso);
        Assert.Same(look.mat[0], look.skin.material);
        gm.inlevel = 4;
        // set_mat with inlevel 4 picks material 1, the same choice refresh made with bylevel.
        look.set_mat();
        Assert.Same(look.mat[1], look.skin.material);
    }

    [Fact]
    public void BodyShapingSlidersAndWeight()
    {
        var gm = Start("Level1");
        var look = Find<ChangeLook>("Player");
        // Calling check twice still leaves three sliders, named 0 to 2, so a repeat call adds no
        // second set.
        look.check();
        look.check();
        Assert.Equal(new[] { "0", "1", "2" }, look.Root.GetComponentsInChildren<Slider>().Select(s => s.name));
        Assert.Equal("Belly", GameObject.Find("1").GetComponentInChildren<Text>().text);
        // Moving slider 1 to 40 sets blend shape 1 to 40 and stores 40 in custom_skin[1].
        Find<Slider>("1").value = 40;
        Assert.Equal(new[] { 0f, 40f, 0f }, Enumerable.Range(0, 3).Select(look.skin.GetBlendShapeWeight));
        Assert.Equal(new[] { 0, 40, 0 }, gm.custom_skin);
        gm.custom_skin = new List<int> { 10, 20, 30 };
        // set_skin copies custom_skin onto the three blend shapes.
        look.set_skin();
        Assert.Equal(new[] { 10f, 20f, 30f }, Enumerable.Range(0, 3).Select(look.skin.GetBlendShapeWeight));
        // Shapes 1 and 2 end at 100 even though 20 + 95 and 30 + 95 are higher.
        look.addpoids(95);
        Assert.Equal(new[] { 100f, 100f }, new[] { look.skin.GetBlendShapeWeight(1), look.skin.GetBlendShapeWeight(2) });
        look.addpoids(-150);
        look.addpoids(15);
        look.cacul_poids();
        // After -150 and then +15, cacul_poids writes Weight40 into easy.me.info.
        Assert.Equal("Weight40", easy.me.info);
    }
}
