/*
 * Declares two operation kinds, authentication and mapping, with fixed values.
 */
using Backup.Controls;

namespace Backup.Forms
{
    public enum OperationType { Authentication = 0, Mapping = 1 };
}
