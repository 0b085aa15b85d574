/*
 * JobService that does no work: OnStartJob returns false, meaning nothing stays running, and
 * OnStopJob returns false, asking for no reschedule.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.App.Job;


namespace ixnovo.Droid
{
    public class JobSchedulerService : JobService
    {


        public override bool OnStartJob(JobParameters @params)
        {
            return false;
        }

        public override bool OnStopJob(JobParameters @params)
        {
            return false;
        }

         
           
    }

   
}
