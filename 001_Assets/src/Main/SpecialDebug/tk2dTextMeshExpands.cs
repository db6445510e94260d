/*
 * Extension methods for tk2d text meshes that shrink text to fit a width or height and wrap values
 * in inline color codes. Each scaled method first resets scale to originalScale, so shrinking from
 * an earlier call never carries into the next one. coloredText builds every colored span and
 * closes it with the mesh's current textureGradient, which gradient sets.
 */
using System;
using UnityEngine;

public static class tk2dTextMeshExpands
{
    public static void scaledOneLineText(this tk2dTextMesh tm, string text)
    {
        if (tm == null)
        {
            Dbg.logErr("tk2dTextMeshExpands.scaledOneLineText( tk2dTextMesh {0}, text {1} )", tm, text);
            return;
        }

        float original_scale = tm.originalScale;
        tm.scale = new Vector3(original_scale, original_scale, 1);
        Bounds bounds = new Bounds();
        // With inline styling on, the markers ^0 to ^6 are stripped before measuring so they do
        // not add to the width; other ^ codes stay in.
        if (tm.inlineStyling)
        {
            string pure_text = text;
            for (int i = 0 ; i <= 6 ; i++)
            {
                pure_text = pure_text.Replace(string.Format("^{0}", i), string.Empty);
            }

            bounds = tm.GetEstimatedMeshBoundsForString(pure_text);
        }
        else
        {
            bounds = tm.GetEstimatedMeshBoundsForString(text);
        }

        float width = bounds.size.x;
        // Text must fit in wordWrapWidth/1.2: at wordWrapWidth 600 the limit is 500, and a width
        // of 625 at scale 1 gives 500/625 = 0.8.
        float allow_width = tm.wordWrapWidth/1.2f;
        if (width >= allow_width)
        {
            float cur_scale = allow_width / width * original_scale;
            tm.scale = new Vector3(cur_scale, cur_scale, 1);
        }

        tm.text = text;
    }

    public static void scaledManyLineText(this tk2dTextMesh tm, string text, float height)
    {
        if (tm == null)
        {
            Dbg.logErr("tk2dTextMeshExpands.scaledManyLineText( tk2dTextMesh {0}, text {1} )", tm, text);
            return;
        }

        float original_scale = tm.originalScale;
        tm.scale = new Vector3(original_scale, original_scale, 1);
        Bounds bounds = tm.GetEstimatedMeshBoundsForString(text);
        float cur_height = bounds.size.y;
        float cur_scale = tm.scale.y;
        // Shrinks by 0.002 per pass and measures again each time until the height fits; at scale
        // 1, text 10% too tall needs a scale near 0.91, which takes about 46 passes.
        while (cur_height > height)
        {
            const float scale_shift = 0.002f;
            cur_scale -= scale_shift;
            tm.scale = new Vector3(cur_scale, cur_scale, 1);

            bounds = tm.GetEstimatedMeshBoundsForString(text);
            cur_height = bounds.size.y;
        }

        tm.text = string.Format("{0}", text);
    }

    public static void textWith2Colors(this tk2dTextMesh tm, string text, TextGradient color, object obj)
    {
        // Only placeholder {0} gets the colored value.
        tm.text = string.Format(text, coloredText(color, obj, tm.textureGradient));
    }

    public static void scaledTextWith2Colors(this tk2dTextMesh tm, string text, TextGradient color, object obj)
    {
        tm.scaledOneLineText(string.Format(text, coloredText(color, obj, tm.textureGradient)));
    }

    public static void textWith2Colors(this tk2dTextMesh tm, string text, TextGradient color1, object obj1, object obj2)
    {
        // {0} gets the colored obj1 and {1} the plain obj2.
        tm.text = string.Format(text, coloredText(color1, obj1, tm.textureGradient), obj2);
    }

    public static void scaledTextWith2Colors(this tk2dTextMesh tm, string text, TextGradient color1, object obj1, object obj2)
    {
        tm.scaledOneLineText(string.Format(text, coloredText(color1, obj1, tm.textureGradient), obj2));
    }

    public static void textWith2Colors(this tk2dTextMesh tm, string text, object obj1, TextGradient color2, object obj2)
    {
        // Here obj1 stays plain in {0} and obj2 is colored in {1}.
        tm.text = string.Format(text, obj1, coloredText(color2, obj2, tm.textureGradient));
    }

    public static void textWith3Colors(this tk2dTextMesh tm, string text, TextGradient color1, object obj1, TextGradient color2, object obj2)
    {
        tm.text = string.Format(text, coloredText(color1, obj1, tm.textureGradient), coloredText(color2, obj2, tm.textureGradient));
    }

    public static void scaledTextWith3Colors(this tk2dTextMesh tm, string text, TextGradient color1, object obj1, TextGradient color2, object obj2)
    {
        tm.scaledOneLineText(string.Format(text, coloredText(color1, obj1, tm.textureGradient), coloredText(color2, obj2, tm.textureGradient)));
    }

    public static void textCount(this tk2dTextMesh tm, int count)
    {
        // A count of 5 gives "x5".
        tm.text = string.Format("x{0}", count);
    }

    public static void textWithNColors(this tk2dTextMesh tm, string str, int[] objs, TextGradient[] colors)
    {
        // Arrays of different lengths leave the text unchanged.
        if (objs.Length != colors.Length)
        {
            return;
        }

        string[] colored_texts = new string[objs.Length];
        for (int i = 0 ; i < objs.Length ; i++)
        {
            colored_texts[i] = coloredText(colors[i], objs[i], tm.textureGradient);
        }

        tm.text = string.Format(str, colored_texts);
    }

    private static String coloredText(TextGradient color, object obj, int main_color)
    {
        // Switches to the given gradient, writes the value, then switches back to main_color;
        // color 3, value 42 and main color 0 give "^342^0".
        return String.Format("^{0}{1}^{2}", (byte)color, obj, main_color);
    }

    public static void gradient(this tk2dTextMesh tm, TextGradient tg)
    {
        tm.textureGradient = (int)tg;
    }
}
