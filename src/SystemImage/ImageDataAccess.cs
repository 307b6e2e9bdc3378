/*
 * Stores node icons, navigation pictures and default images as rows of one table, with the picture
 * bytes in a bytea column. Reads build SysImage objects from reader rows. GetImagesList and
 * DeleteImage also update the static image cache kept by ImageBusinessLogic, while GetImage and
 * GetNodeImages leave caching to their callers. Those two go through the private GetImages helper,
 * which binds one integer parameter and then closes the reader followed by the connection.
 * Parameter placeholders come from P, so the SQL text matches the names passed to SetParameter.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;

using UltraWave_Suite.Database;

#endregion

namespace UltraWave_Suite.SystemImage
{
    /// <summary>
    /// Reads and writes tbl_mast_sysimages. Images read are kept in the cache of
    /// ImageBusinessLogic.
    /// </summary>
    public class ImageDataAccess : DataAccess
    {
        /// <summary>
        /// The sequence is created first because the img_id default calls nextval on it; IF NOT
        /// EXISTS on both statements makes the call repeatable.
        /// </summary>
        public void CreateDatabaseObjects()
        {
            ExecuteSQL("CREATE SEQUENCE IF NOT EXISTS seq_sysimages;" +
                "CREATE TABLE IF NOT EXISTS tbl_mast_sysimages (img_id integer NOT NULL DEFAULT nextval('seq_sysimages'::regclass), " +
                "img_name varchar(50), img_type smallint NOT NULL, img_data bytea, uid uuid, active boolean DEFAULT true, " +
                "CONSTRAINT pk_mast_sysimages PRIMARY KEY (img_id));");
        }

        /// <summary>
        /// The images of the given types among the ids, put in the image cache as well.
        /// </summary>
        public List<SysImage> GetImagesList(List<ImageBusinessLogic.ImageTypes> Types, List<string> ImageIDs)
        {
            List<SysImage> images = new List<SysImage>();
            IDataReader reader = null;
            try
            {
                // Every row is read and filtered in memory, so an empty Types or ImageIDs list
                // still scans the whole table and returns an empty list.
                reader = ExecuteReader("select img_id, img_name, img_type, img_data from tbl_mast_sysimages order by img_id;");
                while (reader.Read())
                {
                    SysImage image = new SysImage(reader);
                    // IDs are matched as text: an ImageID of 12 becomes "12", so ImageIDs must
                    // hold plain digits with no padding or spaces.
                    if (Types.Contains(image.ImageType) && ImageIDs.Contains(image.ImageID.ToString()))
                    {
                        images.Add(image);
                        // Only the images that pass both filters are cached.
                        ImageBusinessLogic.CacheImage(image);
                    }
                }
                return images;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "ImageDataAccess", "GetImagesList(List<ImageTypes> Types, List<string> ImageIDs)");
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        public SysImage GetImage(int ImageID)
        {
            List<SysImage> images = GetImages("select img_id, img_name, img_type, img_data from tbl_mast_sysimages where img_id = " + P("img_id") + ";", "img_id", ImageID);
            // img_id is the primary key, so at most one row comes back; no row gives null.
            return images.Count > 0 ? images[0] : null;
        }

        /// <summary>
        /// The images linked to the node in tbl_mast_nodeimages, in the order of the links.
        /// </summary>
        public List<SysImage> GetNodeImages(int NodeID)
        {
            // Images come in the order their links were made (by ni_id); an image linked to the
            // node by two link rows appears twice.
            return GetImages("select S.img_id, S.img_name, S.img_type, S.img_data from tbl_mast_nodeimages I inner join tbl_mast_sysimages S on S.img_id = I.img_id " +
                "where I.node_id = " + P("node_id") + " order by I.ni_id;", "node_id", NodeID);
        }

        /// <summary>
        /// Inserts the image and returns its new id.
        /// </summary>
        public int? SaveImage(SysImage Image, IDbTransaction Trans)
        {
            try
            {
                IDbCommand command = PrepareCommand("insert into tbl_mast_sysimages (img_name, img_type, img_data) values (" +
                    P("img_name") + ", " + P("img_type") + ", " + P("img_data") + ");");
                _Database.SetParameter(command, DbType.String, "img_name", Image.ImageName);
                _Database.SetParameter(command, DbType.Int16, "img_type", (short)Image.ImageType);
                _Database.SetParameter(command, DbType.Binary, "img_data", Image.ImageData);
                if (Trans != null) command.Transaction = Trans;
                command.ExecuteNonQuery();
                // The new id comes from a second command built from the database's LastInsertID
                // SQL, given the same transaction as the insert when there is one.
                command = PrepareCommand(_Database.LastInsertID(string.Empty));
                if (Trans != null) command.Transaction = Trans;
                // The scalar is converted to int and returned wrapped as int?.
                return Convert.ToInt32(command.ExecuteScalar());
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "ImageDataAccess", "SaveImage(SysImage Image, IDbTransaction Trans)");
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        /// <summary>
        /// True when a node still links the image.
        /// </summary>
        public bool IsImageReferenced(int ImageID)
        {
            try
            {
                IDbCommand command = PrepareCommand("select count(*) from tbl_mast_nodeimages where img_id = " + P("img_id") + ";");
                _Database.SetParameter(command, DbType.Int32, "img_id", ImageID);
                // count(*) counts link rows from every node, so a single link anywhere makes this
                // true.
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "ImageDataAccess", "IsImageReferenced(int ImageID)");
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        public void DeleteImage(int ImageID)
        {
            try
            {
                IDbCommand command = PrepareCommand("delete from tbl_mast_sysimages where img_id = " + P("img_id") + ";");
                _Database.SetParameter(command, DbType.Int32, "img_id", ImageID);
                command.ExecuteNonQuery();
                // The cache entry is removed only after the delete has run; if the delete throws,
                // the cached image stays.
                ImageBusinessLogic.UncacheImage(ImageID);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "ImageDataAccess", "DeleteImage(int ImageID)");
            }
            finally
            {
                _Database.CloseConnection();
            }
        }

        private List<SysImage> GetImages(string SQL, string Parameter, int Value)
        {
            List<SysImage> images = new List<SysImage>();
            IDataReader reader = null;
            try
            {
                IDbCommand command = PrepareCommand(SQL);
                // Parameter must be the same name that was passed to P in the SQL, for example
                // "node_id" for GetNodeImages.
                _Database.SetParameter(command, DbType.Int32, Parameter, Value);
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    images.Add(new SysImage(reader));
                }
                return images;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "ImageDataAccess", "GetImages(string SQL, string Parameter, int Value)");
            }
            finally
            {
                // The reader is closed before the connection, in that order.
                if (reader != null) reader.Close();
                _Database.CloseConnection();
            }
        }

        private string P(string Name)
        {
            // The database object decides the placeholder syntax, so the SQL in this class does
            // not depend on one provider's parameter prefix.
            return _Database.FormatParameterName(Name);
        }
    }
}
