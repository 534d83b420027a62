/*
 * Extension methods that move a LeanTween float tween onto a tk2d sprite or text mesh instead of
 * the transform. Each method takes its start value from the sprite, then installs an update
 * callback that writes the interpolated float into color or scale. Call it after the tween's
 * action type is set, because the switch reads that type.
 */
using UnityEngine;

public static class LeanTweenExtension
{
    public static LTDescr setSprite(this LTDescr ltdescr, tk2dBaseSprite sprite)
    {
        if (sprite == null)
        {
            throw new UnityException("LeanTween.setSprite(): no sprite provided");
        }
        // Supported actions: ALPHA, ALPHA_VERTEX, SCALE, SCALE_X, SCALE_Y and SCALE_Z. Any other
        // action throws.
        switch (ltdescr.type)
        {
            // support alpha      
            case TweenAction.ALPHA:
                {
                    // The float's start value travels in the x component of setFrom, so the
                    // current alpha is placed there.
                    ltdescr.setFrom(new Vector3(sprite.color.a, 0, 0));
                    ltdescr.setOnUpdate((float alpha, object tk2dspr) =>
                     {
                         // The color is copied, changed and assigned back because Color is a
                         // struct. Setting a channel directly on the property would not reach the
                         // sprite.
                         Color color = ((tk2dBaseSprite)tk2dspr).color;
                         color.a = alpha;
                         ((tk2dBaseSprite)tk2dspr).color = color;
                     }, sprite);
                    break;
                }
            // green and blue tint (custom)
            case TweenAction.ALPHA_VERTEX:
                {
                    // The start value is taken from the alpha channel, but the callback writes the
                    // tween value to both green and blue.
                    ltdescr.setFrom(new Vector3(sprite.color.a, 0, 0));
                    ltdescr.setOnUpdate((float alpha, object tk2dspr) =>
                     {
                         Color color = ((tk2dBaseSprite)tk2dspr).color;
                         color.g = alpha;
                         color.b = alpha ;
                         ((tk2dBaseSprite)tk2dspr).color = color;
                     }, sprite);
                    break;
                }
		 // scaleall (custom)
            case TweenAction.SCALE:
                {
                    // Only the x component is read as the float's start, so the tween begins from
                    // the current x scale.
                    ltdescr.setFrom(sprite.scale);
                    ltdescr.setOnUpdate((float scale, object tk2dspr) =>
                     {
                         ((tk2dBaseSprite)tk2dspr).scale = new Vector3(scale, scale, sprite.scale.z);
                     }, sprite);
                    break;
                }

            // scale x
            case TweenAction.SCALE_X:
                {
                    ltdescr.setFrom(sprite.scale);
                    ltdescr.setOnUpdate((float scale, object tk2dspr) =>
                    {
                        ((tk2dBaseSprite)tk2dspr).scale = new Vector3(scale, sprite.scale.y, sprite.scale.z);
                    }, sprite);
                    break;
                }
            // scale y
            case TweenAction.SCALE_Y:
                {
                    // The y scale is moved into the x slot because that slot carries the float's
                    // start value.
                    ltdescr.setFrom(new Vector3(sprite.scale.y, 0, 0));
                    ltdescr.setOnUpdate((float scale, object tk2dspr) =>
                    {
                        ((tk2dBaseSprite)tk2dspr).scale = new Vector3(sprite.scale.x, scale, sprite.scale.z);
                    }, sprite);
                    break;
                }
            // scale z
            case TweenAction.SCALE_Z:
                {
                    // The z scale is moved into the x slot for the same reason as in the SCALE_Y
                    // case.
                    ltdescr.setFrom(new Vector3(sprite.scale.z, 0, 0));
                    ltdescr.setOnUpdate((float scale, object tk2dspr) =>
                    {
                        ((tk2dBaseSprite)tk2dspr).scale = new Vector3(sprite.scale.x, sprite.scale.y, scale);
                    }, sprite);
                    break;
                }
            default:
                {
                    throw new UnityException("LeanTween.setSprite(): action not yet supported " + ltdescr.type);
                }
        }
        // Clearing the plain float callback and switching the type to CALLBACK leaves LeanTween
        // only interpolating the value and calling the callback above. Otherwise it would also
        // apply the original action to the transform.
        ltdescr.onUpdateFloat = null;
        ltdescr.type = TweenAction.CALLBACK;
        return ltdescr;
    }
	
	/// <summary>
	/// Same pattern for a tk2dTextMesh, with alpha as the only supported action. Its error messages
	/// still name setSprite.
	/// </summary>
	public static LTDescr setText(this LTDescr ltdescr, tk2dTextMesh sprite)
    {
        if (sprite == null)
        {
            throw new UnityException("LeanTween.setSprite(): no sprite provided");
        }
        switch (ltdescr.type)
        {
            // support alpha      
            case TweenAction.ALPHA:
                {
                    ltdescr.setFrom(new Vector3(sprite.color.a, 0, 0));
                    ltdescr.setOnUpdate((float alpha, object tk2dspr) =>
                     {
                         Color color = ((tk2dTextMesh)tk2dspr).color;
                         color.a = alpha;
                         ((tk2dTextMesh)tk2dspr).color = color;
                     }, sprite);
                    break;
                }

            default:
                {
                    throw new UnityException("LeanTween.setSprite(): action not yet supported " + ltdescr.type);
                }
        }
        ltdescr.onUpdateFloat = null;
        ltdescr.type = TweenAction.CALLBACK;
        return ltdescr;
    }

    /// <summary>
    /// Looks up the tk2dBaseSprite on the tween's own transform and hands it to the overload above.
    /// It throws if the tween has no transform or the transform has no sprite.
    /// </summary>
    public static LTDescr setSprite(this LTDescr ltdescr)
    {
        if (ltdescr.trans == null)
        {
            throw new UnityException("LeanTween.setSprite(): no gameobject set");
        }
        tk2dBaseSprite s = ltdescr.trans.GetComponent<tk2dBaseSprite>();
        if (s == null)
        {
            throw new UnityException("LeanTween.setSprite(): no sprite component found");
        }
        return setSprite(ltdescr, s);
    }
}
