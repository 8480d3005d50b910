/*
 * Manages photo records and their image files. Most methods forward to an IPhoto implementation
 * from the DALFactory, covering adding, editing, counters, navigation, locking, covers and lists.
 * The two Del overloads add logic: they read the photo record first, delete the row, and remove
 * the image files through PicDelete only when the data layer reports 1, choosing photo or
 * head-picture handling by PhotoType. HeadUpload stores head pictures with PhotoType 0 through
 * Add, which is the type routed to DeleteHead here.
 */
using System.Collections.Generic;
using DAL=VelmeRia.DALFactory;
using Model=VelmeRia.Model;
using VelmeRia.Common;
using System.Web;
using System.IO;
using VelmeRia.BLL.User.PicService;
using VelmeRia.Config;
namespace VelmeRia.BLL.User
{
    /// <summary>
    /// 照片
    /// </summary>
    public class Photo
    {
        private DAL.IPhoto dal;
        public Photo()
        {
            dal = DAL.DataAccess.CreatePhoto();
        }
        //添加照片
        public int Add(Model.PhotoInfo Info)
        {
            
            return dal.Add(Info);
        }

        //修改照片信息
        public int Edit(Model.PhotoInfo Info)
        {
            return dal.Edit(Info);
        }
        //浏览照片加1
        public int AddViews(int PhotoID)
        {
            return dal.AddViews(PhotoID);
        }
        //照片评论加1
        public int AddComm(int PhotoID)
        {
            return dal.AddComm(PhotoID);
        }
        //照片浏览数
        public int ViewsCount(int PhotoID)
        {
            return dal.ViewsCount(PhotoID);
        }
        //照片评论数
        public int CommCount(int PhotoID)
        {
            return dal.CommCount(PhotoID);
        }
        //管理员删除照片
        public int Del(int PhotoID)
        {
            VelmeRia.Model.PhotoInfo Info=new VelmeRia.Model.PhotoInfo();
            // The record must be read before the row is deleted, because FilePath and PhotoType
            // are needed afterwards to locate the files.
            Info = this.Info(PhotoID);
            int i = dal.Del(PhotoID);
            // Files are removed only when exactly one row was reported deleted; any other result
            // leaves the files in place and is returned to the caller.
            if (i == 1)
            {
                // Type 1 goes through DeletePhoto and type 0 through DeleteHead; any other
                // PhotoType deletes the row but touches no file.
                if (Info.PhotoType == 1)
                {
                    PicService.PicDelete.DeletePhoto(Info.FilePath);
                }
                else if(Info.PhotoType==0)
	            {
		             PicService.PicDelete.DeleteHead(Info.FilePath);
	            }
                
            }
            return i;
        }

        //用户权限删除照片
        public int Del(int PhotoID, int UploadUser)
        {
            VelmeRia.Model.PhotoInfo Info = new VelmeRia.Model.PhotoInfo();
            // Loaded before the delete for the same reason as in Del(int): the path is no longer
            // available once the row is gone.
            Info = this.Info(PhotoID);

            //删除数据库信息
            int i =dal.Del(PhotoID, UploadUser);
            if (i == 1)
            {
                // Unlike Del(int), every PhotoType other than 1 is treated as a head picture here.
                if (Info.PhotoType == 1)
                {
                    PicService.PicDelete.DeletePhoto(Info.FilePath);
                }
                else
                    PicService.PicDelete.DeleteHead(Info.FilePath);

                //删除硬盘物理文件
                string Path = ServerInfo.GetRootPath();
                // After the PicDelete call, the file at the site root path joined with FilePath is
                // also deleted directly; the two strings are concatenated with no separator added.
                Public.DelFile(Path + Info.FilePath);
            }
            
            return i;
        }

        public string NonceHead(int UserID)
        {
            return dal.NonceHead(UserID);
        }
        ////照片信息
        public Model.PhotoInfo Info(int PhotoID)
        {
            return dal.Info(PhotoID);
        }
        public List<Model.PhotoInfo> InfoList(int AlbumID, int UserID)
        {
            return dal.InfoList(AlbumID, UserID);
        }
        public List<Model.PhotoInfo> InfoList(int AlbumID)
        {
            return dal.InfoList(AlbumID);
        }

        public List<Model.PhotoInfo> HeadInfoList(int AlbumID,int UserID)
        {
            return dal.HeadInfoList(AlbumID,UserID);
        }
        //专辑照片数
        public int PhotoCount(int photoID)
        {
            return dal.PhotoCount(photoID);
        }
        //上一张照片
        public int NextPhotoID(int photoID)
        {
            return dal.NextPhotoID(photoID);
        }
        //用户上一张照片
        public int NextPhotoID(int photoID, int UserID)
        {
            return dal.NextPhotoID(photoID, UserID);
        }
        //下一张照片
        public int PrePhotoID(int photoID)
        {
            return dal.PrePhotoID(photoID);
        }
        //用户下一张照片
        public int PrePhotoID(int photoID, int UserID)
        {
            return dal.PrePhotoID(photoID, UserID);
        }
        //表号
        public int TheNumber(int photoID)
        {
            return dal.TheNumber(photoID);
        }
        //用户表号
        public int TheNumber(int photoID, int UserID)
        {
            return dal.TheNumber(photoID, UserID);
        }

        //上锁照片
        public int Lock(int PhotoID)
        {
            return dal.Lock(PhotoID);
        }

        //设置专辑封面
        public void SetCover(int photoID, int UserID, bool tf)
        {
            // Returns nothing, so callers cannot tell whether the cover was set; tf is forwarded
            // unchanged.
            dal.SetCover(photoID, UserID, tf);
        }
        //用户存储照片数
        public int HeadCount(int PhotoID, int UserID)
        {
            return dal.HeadCount(PhotoID, UserID);
        }

        //留学群照片
        public List<Model.PhotoInfo> GroupInfoList(int GroupID)
        {
            return dal.GroupInfoList(GroupID);
        }
    }
}
