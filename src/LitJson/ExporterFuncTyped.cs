/*
 * Non-generic converter delegate taking an object input and returning an object.
 */
namespace LitJson
{
	internal delegate object ImporterFunc(object input);
}
