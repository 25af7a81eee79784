/*
 * Serialize writes a gzip-compressed binary stream: the signature, the current and saved
 * locations, then six sections, each led by an Int32 count: locations, fixed items, non-fixed
 * items, doors, specials and walkthrough steps. Deserialize reads the same fields in the same
 * order and widths, finds each record by its id in the already loaded dictionaries and overwrites
 * its changeable fields. So the packaged data must be loaded before Deserialize runs, and any
 * change to one method's field order needs the same change in the other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using DraleVan.UserHelp;

namespace DraleVan
{
    /// <summary>
    /// Turns what commands and specials change in a game into compressed bytes, and puts it back
    /// on top of the freshly loaded packaged data. Everything else comes from the packaged data.
    /// </summary>
    internal class SaveGameSerializer
    {
        //- Opens every save, so that other bytes are refused
        private const string SaveSignature = "DraleVanSave1";

        public byte[] Serialize(GameDataClass gameData)
        {
            MemoryStream output = new MemoryStream();
            using (BinaryWriter writer = new BinaryWriter(new GZipStream(output, CompressionMode.Compress)))
            {
                // BinaryWriter writes a string with a length prefix, which ReadString reads back.
                writer.Write(SaveSignature);
                writer.Write(gameData.CurrentLocation);
                writer.Write(gameData.SavedLocation);

                // Dictionary counts are ints, so they take four bytes and are read back with
                // ReadInt32.
                writer.Write(gameData.Locations.Count);
                foreach (Location location in gameData.Locations.Values)
                {
                    writer.Write(location.Id);
                    writer.Write(location.BeenAt);
                    // The exits go in the order north, south, east, west, up, down, which is the
                    // order Deserialize assigns them.
                    foreach (ushort exit in new ushort[] { location.NorthExit, location.SouthExit, location.EastExit, location.WestExit, location.UpExit, location.DownExit })
                    {
                        writer.Write(exit);
                    }
                }

                writer.Write(gameData.FixedItems.Count);
                foreach (FixedItem item in gameData.FixedItems.Values)
                {
                    writer.Write(item.GetID());
                    writer.Write(item.GetIsHidden());
                    // Each fixed item can be at several locations, so a nested count comes before
                    // its list.
                    writer.Write(item.GetLocations().Count);
                    foreach (ushort location in item.GetLocations())
                    {
                        writer.Write(location);
                    }
                }

                writer.Write(gameData.NonFixedItems.Count);
                foreach (NonFixedItem item in gameData.NonFixedItems.Values)
                {
                    writer.Write(item.GetID());
                    writer.Write(item.GetLocation());
                }

                writer.Write(gameData.Doors.Count);
                foreach (Door door in gameData.Doors.Values)
                {
                    writer.Write(door.GetID());
                    // The state takes one byte, which Deserialize casts back to DoorState.
                    writer.Write((byte)door.GetState());
                    writer.Write(door.GetPrimaryLocation());
                    writer.Write(door.GetSecondaryLocation());
                }

                writer.Write(gameData.Specials.Count);
                foreach (Trigger trigger in gameData.Specials.Values)
                {
                    writer.Write(trigger.Id);
                    writer.Write(trigger.Triggered);
                }

                writer.Write(gameData.WalkthroughList.Count);
                foreach (KeyValuePair<ushort, WalkthroughItem> step in gameData.WalkthroughList)
                {
                    writer.Write(step.Key);
                    writer.Write(step.Value.completed);
                }
            }
            // The using block has already disposed the writer, which flushes and closes the
            // GZipStream so the gzip trailer is written. MemoryStream.ToArray still works on a
            // closed stream.
            return output.ToArray();
        }

        /// <summary>
        /// Puts a save on top of the loaded game. Returns false for bytes that are not a save.
        /// </summary>
        public bool Deserialize(GameDataClass gameData, byte[] savedata)
        {
            try
            {
                using (BinaryReader reader = new BinaryReader(new GZipStream(new MemoryStream(savedata), CompressionMode.Decompress)))
                {
                    // Data that is gzip but not a save fails this check. Data that is not gzip at
                    // all makes GZipStream throw, and the catch below turns that into false.
                    if (reader.ReadString() != SaveSignature)
                    {
                        return false;
                    }
                    gameData.CurrentLocation = reader.ReadUInt16();
                    gameData.SavedLocation = reader.ReadUInt16();

                    // With a count of zero the section reads nothing and its loaded values stay as
                    // they are.
                    for (int count = reader.ReadInt32(); count > 0; count--)
                    {
                        // An id missing from the loaded dictionary throws KeyNotFoundException,
                        // and truncated data throws EndOfStreamException. Both end in the catch
                        // below.
                        Location location = gameData.Locations[reader.ReadUInt16()];
                        location.BeenAt = reader.ReadBoolean();
                        location.NorthExit = reader.ReadUInt16();
                        location.SouthExit = reader.ReadUInt16();
                        location.EastExit = reader.ReadUInt16();
                        location.WestExit = reader.ReadUInt16();
                        location.UpExit = reader.ReadUInt16();
                        location.DownExit = reader.ReadUInt16();
                    }

                    for (int count = reader.ReadInt32(); count > 0; count--)
                    {
                        FixedItem item = gameData.FixedItems[reader.ReadUInt16()];
                        item.SetIsHidden(reader.ReadBoolean());
                        List<ushort> locations = new List<ushort>();
                        for (int locationCount = reader.ReadInt32(); locationCount > 0; locationCount--)
                        {
                            locations.Add(reader.ReadUInt16());
                        }
                        item.SetLocations(locations);
                    }

                    for (int count = reader.ReadInt32(); count > 0; count--)
                    {
                        // C# evaluates from left to right, so the item id is read before its
                        // location, which matches the write order.
                        gameData.NonFixedItems[reader.ReadUInt16()].SetLocation(reader.ReadUInt16());
                    }

                    for (int count = reader.ReadInt32(); count > 0; count--)
                    {
                        Door door = gameData.Doors[reader.ReadUInt16()];
                        door.SetState((DoorState)reader.ReadByte());
                        door.SetPrimaryLocation(reader.ReadUInt16());
                        door.SetSecondaryLocation(reader.ReadUInt16());
                    }

                    for (int count = reader.ReadInt32(); count > 0; count--)
                    {
                        // Specials are looked up by the same ushort ids that Serialize wrote from
                        // trigger.Id.
                        gameData.Specials[reader.ReadUInt16()].Triggered = reader.ReadBoolean();
                    }

                    for (int count = reader.ReadInt32(); count > 0; count--)
                    {
                        gameData.WalkthroughList[reader.ReadUInt16()].completed = reader.ReadBoolean();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Fields assigned before the failing read keep their new values in gameData,
                // because nothing is rolled back.
                return false;
            }
        }
    }
}
