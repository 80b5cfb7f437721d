/*
 * Byte-backed enum with three values: Check, Submit and Validate.
 */
namespace Velvalin
{
  enum Mode: byte
  {
    Check    = 0,
    Submit   = 1,
    Validate = 2
  }
}
