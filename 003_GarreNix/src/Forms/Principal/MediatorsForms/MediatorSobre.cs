/*
 * Fills the about window's release-key box and version label from Statics, and keeps the date and
 * version from mvers in public fields.
 */
using static GarreNix.Classes.Constantes;
using System;
using Utils12;
using Utils12.Classes;
using Utils12.ServiceModel;

namespace GarreNix.Forms.Principal.MediatorsForms
{
    class MediatorSobre
    {
        private FormSobre form;
        public String versao;
        public String atualizacao;

        public MediatorSobre(FormSobre form)
        {
            this.form = form;
            this.atualizacao = mvers.Data;
            this.versao = mvers.Vers;
            form.TxtLiberacao.Text = Statics.Key;
            form.LblDescrversao.Text = Statics.Vers;
        }
    }
}
