/*
 * The binding that tools and stings carry: while working, the object stays on the animal's body
 * (the plaster on the skin, the hat on the head, the tweezers on the sting) by following bind.
 * The contract is BindTransform's, so this only gives it the name those callers use.
 */
public class BindMesh : BindTransform
{
}
